// Engine stand-in (not the engine): Time, Input, Screen, Application, Resources, RenderSettings, Debug and
// scene loading (loads happen at the end of the frame, through StandIn).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly Dictionary<string, int> keys = new Dictionary<string, int>();
		internal static readonly Dictionary<string, int> mouse = new Dictionary<string, int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		const int Held = 1, Down = 2, Up = 4;
		public static Vector3 mousePosition;

		internal static void Press(Dictionary<string, int> state, string name) { state[name] = Held | Down; }
		internal static void Release(Dictionary<string, int> state, string name) { state[name] = (state.TryGetValue(name, out int s) ? s & Down : 0) | Up; }
		internal static void EndFrame()
		{
			foreach (Dictionary<string, int> state in new[] { keys, mouse })
				foreach (string k in new List<string>(state.Keys)) state[k] &= Held;
		}
		internal static void Clear() { keys.Clear(); mouse.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
		static bool Has(Dictionary<string, int> state, string name, int flag) { return state.TryGetValue(name, out int s) && (s & flag) != 0; }

		public static bool GetKey(string name) { return Has(keys, name, Held); }
		public static bool GetKeyDown(string name) { return Has(keys, name, Down); }
		public static bool GetKeyUp(string name) { return Has(keys, name, Up); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		public static bool GetMouseButton(int button) { return Has(mouse, button.ToString(), Held); }
		public static bool GetMouseButtonDown(int button) { return Has(mouse, button.ToString(), Down); }
		public static bool GetMouseButtonUp(int button) { return Has(mouse, button.ToString(), Up); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// Returns the same stored value as GetAxis. Unity's GetAxis smooths keyboard input, while
		/// GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { StandIn.LoadScene(name); }
		/// <summary>
		/// Records the URL in StandIn.OpenedURLs, whereas Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { StandIn.OpenedURLs.Add(url); }
		/// <summary>
		/// Does nothing here, whereas in a built Unity player Quit closes the application.
		/// </summary>
		public static void Quit() { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return StandIn.FindResource(path); }
		public static T Load<T>(string path) where T : Object { return StandIn.FindResource(path) as T; }
		/// <summary>
		/// Returns an operation already done at progress 1 and unloads nothing, whereas Unity
		/// unloads unused assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor;
		public static Color ambientLight;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { StandIn.LoadScene(sceneName); }
		/// <summary>
		/// The index is turned into a scene name, whereas Unity loads the scene at that index in
		/// the build settings.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { StandIn.LoadScene(sceneBuildIndex.ToString()); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// Loading stops at 0.9 until allowSceneActivation; the scene then loads at the end of the frame.
			AsyncOperation operation = new AsyncOperation { sceneName = sceneName, progress = 0.9f };
			StandIn.pendingOperation = operation;
			return operation;
		}
		public static Scene GetActiveScene()
		{
			int count = StandIn.LoadedScenes.Count;
			return new Scene { name = count > 0 ? StandIn.LoadedScenes[count - 1] : "", buildIndex = count - 1 };
		}
	}
}
