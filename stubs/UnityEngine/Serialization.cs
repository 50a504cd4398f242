// Stand-in for the Unity engine's serializer: the defaults it gives a new component, and the copy that
// Instantiate makes of an object tree (references inside the tree point at the clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
		}

		internal static bool IsDataClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && !t.IsArray
				&& !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		// Serialized strings become "", arrays and lists exist, and [Serializable] class values get instances.
		internal static void FillDefaults(object obj, int depth = 0)
		{
			// Nesting stops after eight levels here; Unity's serializer goes ten deep.
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(obj);
				if (ft == typeof(string)) { if (v == null) f.SetValue(obj, ""); }
				else if (ft.IsArray && ft.GetArrayRank() == 1)
				{
					Array a = (Array)v;
					if (a == null) { a = Array.CreateInstance(ft.GetElementType(), 0); f.SetValue(obj, a); }
					Type et = ft.GetElementType();
					for (int i = 0; i < a.Length; i++)
					{
						if (et == typeof(string) && a.GetValue(i) == null) a.SetValue("", i);
						else if (IsDataClass(et))
						{
							if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(et, true), i);
							FillDefaults(a.GetValue(i), depth + 1);
						}
					}
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(obj, Activator.CreateInstance(ft)); }
				else if (IsDataClass(ft))
				{
					if (v == null) { v = Activator.CreateInstance(ft, true); f.SetValue(obj, v); }
					FillDefaults(v, depth + 1);
				}
			}
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp != null) go = comp.gameObject;
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Copy(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneTree(go, null, map);
			root.name = go.name + "(Clone)";
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) Copy(pair.Key, pair.Value, map);
			if (root.activeInHierarchy) Messages.AwakeTree(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			if (!src.activeSelf) dst.SetActive(false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null) dst.transform.SetParentKeepLocal(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				dst.Attach(n);
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, dst.transform, map);
			return dst;
		}

		static void Copy(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Serializer.Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map));
			Behaviour b = src as Behaviour;
			if (b != null) ((Behaviour)dst).enabled = b.enabled;
		}

		static object Value(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object)
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Value(e, map));
				return n;
			}
			if (Serializer.IsDataClass(t))
			{
				object n = Activator.CreateInstance(t, true);
				Copy(v, n, map);
				return n;
			}
			// Other values, a dictionary among them, are shared with the original here; Unity does
			// not serialize a dictionary, so its clone keeps its own.
			return v;
		}
	}
}
