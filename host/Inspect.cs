// The start's `get TYPE MEMBER [ARG...]` command: reads one value of the running game, from a static
// member or from the type's singleton (its static `instance`): a method called with the arguments,
// or a field or property (an array or list indexed by the one argument).
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Inspect
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	public static string Get(string typeName, string member, string[] args)
	{
		Type type = EngineHost.FindType(typeName);
		if (type == null) return "no type " + typeName;
		PropertyInfo instanceProperty = type.GetProperty("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
		FieldInfo instanceField = type.GetField("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
		object target = instanceProperty != null ? instanceProperty.GetValue(null) : instanceField != null ? instanceField.GetValue(null) : null;
		object value;
		MethodInfo method = Array.Find(type.GetMethods(Members), m => m.Name == member && m.GetParameters().Length == args.Length);
		if (method != null)
		{
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++) values[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
			value = method.Invoke(method.IsStatic ? null : target, values);
		}
		else
		{
			FieldInfo f = type.GetField(member, Members);
			PropertyInfo p = f == null ? type.GetProperty(member, Members) : null;
			if (f == null && p == null) return "no member " + typeName + "." + member;
			value = f != null ? f.GetValue(f.IsStatic ? null : target) : p.GetValue(p.GetGetMethod().IsStatic ? null : target);
			if (args.Length == 1 && value is IList) value = ((IList)value)[int.Parse(args[0], CultureInfo.InvariantCulture)];
		}
		return Describe(value);
	}

	/// <summary>A plain value as text; an object as its public fields of plain values.</summary>
	static string Describe(object value)
	{
		if (value == null) return "null";
		Type t = value.GetType();
		if (t.IsPrimitive || t.IsEnum || value is string) return Convert.ToString(value, CultureInfo.InvariantCulture);
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is ICollection) return "[" + ((ICollection)value).Count + " items]";
		string text = "{";
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(value);
			if (v != null && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || v is string))
				text += (text.Length > 1 ? ", " : "") + f.Name + "=" + Convert.ToString(v, CultureInfo.InvariantCulture);
		}
		return text + "}";
	}
}
