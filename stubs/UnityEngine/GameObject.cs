// Engine stand-in (not the engine): GameObject with its components, activation, tags and the
// serializer's defaults; objects built as assets (StandIn.Prefab) stay out of the running scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isAsset;
		bool activeSelfValue = true;
		Transform transformValue;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asAsset)
		{
			this.name = name;
			isAsset = asAsset;
			transformValue = new Transform();
			transformValue.owner = this;
			components.Add(transformValue);
			if (!isAsset) StandIn.Register(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = value; } }
		/// <summary>
		/// Any int is kept as the layer here, unlike Unity, which allows only 0 through 31 and
		/// reports an error for other values.
		/// </summary>
		public int layer;
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
		}
		public bool CompareTag(string inTag) { return tagValue == inTag; }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was != now) StandIn.ActivationChanged(this, now);
		}

		internal void UseRectTransform()
		{
			if (transformValue is RectTransform) return;
			RectTransform rect = new RectTransform();
			rect.owner = this;
			rect.TakeOver(transformValue);
			components[0] = rect;
			transformValue = rect;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transformValue;
			if (type == typeof(RectTransform)) { UseRectTransform(); return transformValue; }
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			if (c is Graphic || c is Canvas || c is Selectable) UseRectTransform();
			SerializerDefaults(c);
			components.Add(c);
			if (!isAsset) StandIn.Added(c);
			return c;
		}

		// What the engine's serializer gives a component made in the editor: no null public strings or arrays.
		internal static void SerializerDefaults(object c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component) && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Collect<T>(false, true, false).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> found = Collect<T>(true, includeInactive, true);
			return found.Count > 0 ? found[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false).ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transformValue; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		List<T> Collect<T>(bool children, bool includeInactive, bool firstOnly)
		{
			List<T> found = new List<T>();
			Collect(this, children, includeInactive, firstOnly, found);
			return found;
		}
		static void Collect<T>(GameObject go, bool children, bool includeInactive, bool firstOnly, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
			{
				if (c.destroyed || !(c is T)) continue;
				found.Add((T)(object)c);
				if (firstOnly) return;
			}
			if (!children) return;
			foreach (Transform child in go.transformValue.children)
			{
				if (firstOnly && found.Count > 0) return;
				Collect(child.gameObject, true, includeInactive, firstOnly, found);
			}
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) StandIn.Call(m, methodName);
		}

		/// <summary>
		/// The whole argument is compared with the object's name, so a path such as "Parent/Child"
		/// finds nothing here, unlike Unity, which walks that path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in StandIn.LiveObjects())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in StandIn.LiveObjects())
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
