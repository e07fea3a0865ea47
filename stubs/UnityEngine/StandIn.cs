// Engine stand-in (not the engine): the host's part. It keeps the running objects, steps frames
// (Start, Update, Invokes and coroutines, trigger contacts, LateUpdate, Destroys, scene load), loads scenes
// from registered builders, serves registered resources and holds the input state a test or the example sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
		class PendingDestroy { public Object target; public float due; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> awakeQueue;
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;
		internal static AsyncOperation pendingOperation;

		public static readonly List<string> LoadedScenes = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static int frameCount;

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			foreach (Component c in AllComponents()) c.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); scenes.Clear(); resources.Clear();
			LoadedScenes.Clear(); OpenedURLs.Clear();
			awakeQueue = null; pendingScene = null; pendingOperation = null; frameCount = 0;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Input.Clear();
			Screen.width = 1280; Screen.height = 720;
			Physics.contacts.Clear();
			RenderSettings.ambientSkyColor = Color.black;
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
		internal static Object FindResource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

		// An object made as an asset (a prefab): kept out of the running scene until it is instantiated.
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		// Builds objects as a scene file holds them: every Awake runs after the whole builder has set its values.
		public static void Build(Action builder)
		{
			List<MonoBehaviour> outer = awakeQueue;
			awakeQueue = new List<MonoBehaviour>();
			try { builder(); }
			finally
			{
				List<MonoBehaviour> queued = awakeQueue;
				awakeQueue = outer;
				foreach (MonoBehaviour m in queued) if (!m.destroyed && m.gameObject.activeInHierarchy) Wake(m);
			}
		}

		public static void LoadScene(string name) { pendingScene = name; }

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			float end = Time.time + seconds;
			int guard = 0;
			while (Time.time < end - 1e-5f && guard++ < 1000000)
			{
				float before = Time.time;
				Step(deltaTime);
				if (Time.time == before) end -= deltaTime;
			}
		}

		public static void Step(float deltaTime = 0.02f)
		{
			frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "Update");
			RunInvokes();
			RunCoroutines();
			RunStarts();
			// Trigger messages come after Update, Invokes and coroutines, and FixedUpdate is never
			// called; Unity runs its physics step and trigger messages before Update.
			Physics.UpdateContacts();
			foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "LateUpdate");
			RunDestroys();
			Input.EndFrame();
			if (pendingOperation != null && pendingOperation.allowSceneActivation) { pendingScene = pendingOperation.sceneName; pendingOperation.isDone = true; pendingOperation = null; }
			if (pendingScene != null) LoadPending();
		}

		// Objects made by a Start get their own Start in the same frame; objects made by an Update, Invoke or
		// coroutine get theirs before the frame's physics step.
		static void RunStarts()
		{
			for (List<MonoBehaviour> pending = Running(); pending.Exists(m => !m.started); pending = Running())
				foreach (MonoBehaviour m in pending) if (!m.started && !m.destroyed) { m.started = true; CallStart(m); }
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			LoadedScenes.Add(name);
			// A name with no registered builder still unloads the scene objects and is recorded in
			// LoadedScenes; Unity reports an error for a scene it cannot load and keeps the
			// current one.
			if (scenes.TryGetValue(name, out Action builder)) Build(builder);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
		}
		static IEnumerable<Component> AllComponents()
		{
			foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components.ToArray()) yield return c;
		}
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in AllComponents())
				if (c is MonoBehaviour m && !m.destroyed && m.awoken && m.enabled && m.gameObject.activeInHierarchy) list.Add(m);
			return list;
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour m) || !c.gameObject.activeInHierarchy) return;
			if (awakeQueue != null) awakeQueue.Add(m); else Wake(m);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				if (active)
				{
					if (!m.awoken) { if (awakeQueue != null) awakeQueue.Add(m); else Wake(m); }
					else if (m.enabled) Call(m, "OnEnable");
				}
				else
				{
					if (m.awoken && m.enabled) Call(m, "OnDisable");
					StopCoroutines(m, null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		static void Wake(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Call(m, "Awake");
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		static void CallStart(MonoBehaviour m)
		{
			MethodInfo method = FindMethod(m.GetType(), "Start");
			if (method == null) return;
			object result = method.Invoke(m, null);
			if (result is IEnumerator routine) AddCoroutine(m, routine);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0) { found = mi; break; }
			methodCache[(type, name)] = found;
			return found;
		}

		internal static void Call(MonoBehaviour m, string name)
		{
			MethodInfo method = FindMethod(m.GetType(), name);
			if (method == null) return;
			// An exception from the called method is rethrown with its own stack trace and stops
			// the rest of the frame; Unity logs it and goes on with the other scripts.
			try { method.Invoke(m, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void CallWith(MonoBehaviour m, string name, object argument)
		{
			Type type = m.GetType();
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = mi.GetParameters();
					if (mi.Name != name || p.Length != 1 || !p[0].ParameterType.IsInstanceOfType(argument)) continue;
					try { mi.Invoke(m, new[] { argument }); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
					return;
				}
		}

		// Invoke and InvokeRepeating: by name on that component, in scaled time.
		internal static void AddInvoke(MonoBehaviour m, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = m, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour m, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, m) && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour m, string method)
		{
			return invokes.Exists(i => ReferenceEquals(i.target, m) && i.method == method);
		}
		static void RunInvokes()
		{
			invokes.RemoveAll(i => i.target.destroyed);
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.due > Time.time + 1e-5f || i.target.destroyed) continue;
				if (i.repeat >= 0) i.due += Mathf.Max(i.repeat, 1e-4f); else invokes.Remove(i);
				Call(i.target, i.method);
			}
		}

		/// <summary>
		/// Starts even on an inactive object, which Unity refuses with an error.
		/// </summary>
		internal static Coroutine AddCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = m };
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour m, Coroutine only)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, m) && (only == null || c == only)) { c.done = true; coroutines.Remove(c); }
		}
		static void Advance(Coroutine c)
		{
			if (c.done) return;
			if (!c.routine.MoveNext()) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.waitingOn = Time.time + w.seconds;
			else if (y is IEnumerator nested) c.waitingOn = AddCoroutine(c.owner, nested);
			else c.waitingOn = y;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				object w = c.waitingOn;
				if (w is float due && due > Time.time + 1e-5f) continue;
				if (w is Coroutine inner && !inner.done) continue;
				if (w is AsyncOperation op && !op.isDone) continue;
				Advance(c);
			}
		}

		internal static void QueueDestroy(Object target, float delay)
		{
			destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
		}
		static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (d.due > Time.time + 1e-5f) continue;
				destroys.Remove(d);
				if (d.target) DestroyNow(d.target);
			}
		}
		internal static void DestroyNow(Object target)
		{
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (target is Component c) DestroyComponent(c);
			else target.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour m)
			{
				if (m.awoken && m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable");
				if (m.awoken) Call(m, "OnDestroy");
				CancelInvokes(m, null);
				StopCoroutines(m, null);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.owner.components.Remove(c);
		}

		// Input state for the host to set; a Down or Up lasts one frame.
		public static void KeyDown(string key) { Input.Press(Input.keys, key); }
		public static void KeyUp(string key) { Input.Release(Input.keys, key); }
		public static void MouseDown(int button) { Input.Press(Input.mouse, button.ToString()); }
		public static void MouseUp(int button) { Input.Release(Input.mouse, button.ToString()); }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
	}
}
