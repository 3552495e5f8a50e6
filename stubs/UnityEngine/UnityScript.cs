// Stand-in for the UnityScript runtime that compiled scripts call: late-bound member access and
// UnityScript's growable Array.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public void Add(object item) { items.Add(item); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public static explicit operator Array(System.Array a) { Array r = new Array(); r.items.AddRange(a.Cast<object>()); return r; }
	}

	public static class UnityRuntimeServices
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Reads a field or property by name, public or not.</summary>
		public static object GetProperty(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (f != null) return f.GetValue(target);
				PropertyInfo p = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
				if (p != null) return p.GetValue(target);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		/// <summary>Calls a method by name; one that returns an IEnumerator on a MonoBehaviour runs as a coroutine.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			MethodInfo m = target.GetType().GetMethod(name, Any);
			if (m == null) throw new MissingMethodException(target.GetType().Name, name);
			object r = m.Invoke(target, args);
			if (r is IEnumerator && target is MonoBehaviour) return ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
			return r;
		}
	}
}
