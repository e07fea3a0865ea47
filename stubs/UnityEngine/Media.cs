// Engine stand-in (not the engine): cameras, renderers, materials, art placeholders, audio, animation and
// particles. Nothing is drawn or heard: each records what it is told so a run can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// A plain perspective from the camera's transform and the screen size.
		Vector3 Direction(Vector3 screen)
		{
			float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
			return new Vector3(nx * tan * aspect, ny * tan, 1f);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * Direction(position));
		}
		/// <summary>
		/// orthographic and orthographicSize are never read, so every conversion here is a
		/// perspective one, unlike Unity, which projects an orthographic camera in parallel.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Direction(position) * position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			if (local.z == 0) return new Vector3(0, 0, 0);
			return new Vector3((local.x / local.z / tan / aspect + 1f) * 0.5f * Screen.width, (local.y / local.z / tan + 1f) * 0.5f * Screen.height, local.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length; }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; foreach (var t in source.textures) textures[t.Key] = t.Value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; if (name == "_MainTex") mainTexture = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;
		public Material[] sharedMaterials = new Material[0];
		// Each renderer gets its own copy of the material the first time it is asked for.
		public Material material
		{
			get { if (instance == null) instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return instance; }
			set { sharedMaterial = value; instance = null; }
		}
		/// <summary>
		/// The getter hands back the sharedMaterials array itself, unlike Unity, whose materials
		/// getter gives copies owned by this renderer.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays true until Stop or Pause, since no clip is ever played out; in Unity a
		/// clip that does not loop ends and isPlaying turns false.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> played = new List<string>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public readonly HashSet<string> triggers = new HashSet<string>();
		public int rebinds;
		public void Play(string stateName) { played.Add(stateName); }
		public void Play(string stateName, int layer) { played.Add(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { played.Add(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { played.Add(stateName); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		/// <summary>
		/// A trigger stays set until ResetTrigger, as no state machine runs here; Unity clears a
		/// trigger once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void Rebind() { rebinds++; }
	}

	public class Animation : Behaviour
	{
		public readonly List<string> played = new List<string>();
		public bool isPlaying { get { return played.Count > 0; } }
		/// <summary>
		/// Always reports success and isPlaying holds until Stop, unlike Unity, where playback ends
		/// with the clip.
		/// </summary>
		public bool Play() { played.Add(""); return true; }
		public bool Play(string animation) { played.Add(animation); return true; }
		public void Stop() { played.Clear(); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
	}
}
