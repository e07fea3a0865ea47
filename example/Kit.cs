using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part of a scene file: objects, their components and the references between them,
// and blank placeholders for the art (clips, sprites, textures) that the scenes would hold.
public static class Kit
{
	static readonly Type[] sceneParts = { typeof(Text), typeof(Image), typeof(CanvasGroup), typeof(RectTransform), typeof(GameObject),
		typeof(AudioSource), typeof(Animator), typeof(ParticleSystem), typeof(Renderer), typeof(Scrollbar), typeof(Camera) };
	static readonly Type[] art = { typeof(AudioClip), typeof(Sprite), typeof(Texture2D), typeof(Material) };

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	public static GameObject Object(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	// Sets every empty inspector reference of a component to a child object holding that part, or
	// to a blank placeholder for art, as the scene file would; names in leaveEmpty stay unset.
	public static T Fill<T>(T component, params string[] leaveEmpty) where T : Component
	{
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (Array.IndexOf(leaveEmpty, f.Name) >= 0 || (f.GetValue(component) as UnityEngine.Object) != null) continue;
			if (Array.IndexOf(art, f.FieldType) >= 0) f.SetValue(component, Activator.CreateInstance(f.FieldType));
			else if (Array.IndexOf(sceneParts, f.FieldType) >= 0)
			{
				GameObject go = Object(component.gameObject, f.Name);
				f.SetValue(component, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType == typeof(Renderer) ? typeof(MeshRenderer) : f.FieldType));
			}
		}
		return component;
	}

	public static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++) items[i] = Add<T>(parent, name + i);
		return items;
	}
}
