// Blank stand-ins for what a Unity scene or prefab would have wired into serialized fields: one
// helper for every scene builder, so a builder sets by hand only the values a job reads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
	/// <summary>Gives every null serialized object reference of the component a blank child of the field's type, named after the field
	/// (but those named in leaveNull: references a prefab can't hold, such as a scene object).</summary>
	public static T Fill<T>(T component, params string[] leaveNull) where T : Component
	{
		for (Type t = component.GetType(); t != null && t.Namespace != "UnityEngine" && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || Array.IndexOf(leaveNull, f.Name) >= 0) continue;
				if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || (UnityEngine.Object)f.GetValue(component) != null) continue;
				UnityEngine.Object blank = Blank(component.gameObject, f.FieldType, f.Name);
				if (blank != null) f.SetValue(component, blank);
			}
		}
		return component;
	}

	/// <summary>A blank child of the parent holding a T (a GameObject, a Transform or a component type).</summary>
	public static UnityEngine.Object Blank(GameObject parent, Type type, string name)
	{
		if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) return null;
		GameObject child = new GameObject(name);
		child.layer = parent.layer;
		child.transform.parent = parent.transform;
		if (type == typeof(GameObject)) return child;
		// A texture loader draws its texture on its object's renderer.
		if (type == typeof(TextureLoader)) child.AddComponent<Renderer>();
		return child.GetComponent(type) ?? child.AddComponent(type);
	}

	public static T Blank<T>(GameObject parent, string name) where T : UnityEngine.Object { return (T)Blank(parent, typeof(T), name); }

	/// <summary>count blank children holding a T, named name0, name1...</summary>
	public static T[] Children<T>(GameObject parent, string name, int count) where T : Component
	{
		List<T> l = new List<T>();
		for (int i = 0; i < count; i++) l.Add(Blank<T>(parent, name + i));
		return l.ToArray();
	}
}
