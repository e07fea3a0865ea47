// Engine stand-in (not the engine): Instantiate's copy of an object hierarchy. Components' fields are copied,
// arrays, lists and plain serializable objects deeply, and references into the copied hierarchy are re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject, a Component nor a ScriptableObject, such as
			// a material, is returned as the same instance in this stub, unlike Unity, whose
			// Instantiate returns a new copy of it.
			if (source == null) return original is ScriptableObject ? (Object)CopyPlain(original) : original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> wake = new List<MonoBehaviour>();
			GameObject copy = CopyObject(source, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (source.name.Length > 0) copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			if (parent != null) t.SetParent(parent, false);
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			else if (parent == null) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
			Register(copy);
			StandIn.Build(() => { foreach (Component c in Components(copy)) if (c is MonoBehaviour) StandIn.Added(c); });
			return original is GameObject ? copy : (Object)map[original];
		}

		static IEnumerable<Component> Components(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) yield return c;
			foreach (Transform child in go.transform.children.ToArray()) foreach (Component c in Components(child.gameObject)) yield return c;
		}

		static void Register(GameObject go)
		{
			go.isAsset = false;
			StandIn.Register(go);
			foreach (Transform child in go.transform.children) Register(child.gameObject);
		}

		static GameObject CopyObject(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag; copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			if (source.transform is RectTransform) copy.UseRectTransform();
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (st is RectTransform sr && ct is RectTransform cr) { cr.anchoredPosition = sr.anchoredPosition; cr.sizeDelta = sr.sizeDelta; }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children)
			{
				GameObject childCopy = CopyObject(child.gameObject, map);
				childCopy.transform.parentValue = ct;
				ct.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Every instance field is copied here, private fields without SerializeField included,
			// unlike Unity, whose Instantiate copies only serialized fields and leaves the rest of
			// the copy at its defaults.
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(Component) || f.Name == "awoken" || f.Name == "started" || f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			Type type = value.GetType();
			if (type.IsValueType) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		static object CopyPlain(object source)
		{
			object copy = Activator.CreateInstance(source.GetType(), true);
			CopyFields(source, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			return copy;
		}
	}
}
