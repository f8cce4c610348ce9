// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components and their
// serialized fields, pointing references inside the hierarchy at the copies; copies other objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Clone
	{
		internal static T Make<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is Component comp)
				return (T)(object)((GameObject)Make(comp.gameObject, position, rotation)).GetComponent(comp.GetType());
			if (!(original is GameObject source))
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Copy(original, copy, map);
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var pairs = new List<(Component from, Component to)>();
			var root = Tree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs) Copy(from, to, map);
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			Engine.Sync(root);
			return (T)(object)root;
		}

		static GameObject Tree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentTransform = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.parts)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.Attach(go, copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in source.transform.children)
				Tree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void Copy(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineType = t.Assembly == typeof(Clone).Assembly;
					if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.IsInitOnly || !engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			if (v is Array a)
			{
				var arr = (Array)a.Clone();
				for (int i = 0; i < arr.Length; i++) arr.SetValue(Map(arr.GetValue(i), map), i);
				return arr;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in list) copy.Add(Map(x, map));
				return copy;
			}
			// Dictionary fields are copied here as a new dictionary with the same entries, not
			// remapped. Unity does not serialize dictionaries, so Instantiate there leaves such a
			// field as the new instance's own initializer set it.
			if (v is IDictionary d) return Activator.CreateInstance(v.GetType(), d);
			return v;
		}
	}
}
