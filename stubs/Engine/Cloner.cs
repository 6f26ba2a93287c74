// Stand-in for the engine's Instantiate: a deep copy of an object tree with new component
// instances, public (serialized) fields copied, references into the tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static T Clone<T>(T original, Action<GameObject> place) where T : Object
		{
			var source = original is Component c ? c.gameObject : original as GameObject;
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = Runtime.loading;
			Runtime.loading = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.localPosition;
				foreach (var pair in map.ToList())
					if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
				if (place != null) place(copy);
			}
			finally { Runtime.loading = wasLoading; }
			if (!wasLoading && copy.activeInHierarchy) Runtime.ActivationChanged(copy, true);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag };
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (var c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				map[c] = copy;
			}
			foreach (var child in source.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		/// <summary>Public fields of game scripts; every field of engine components (their state
		/// stands for what the engine serializes), except the object-model links.</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				// Only public fields of game scripts are copied, so a private field marked
				// SerializeField keeps what the new instance's constructor set, while Unity's
				// Instantiate copies it.
				var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (EngineType(t) ? BindingFlags.NonPublic : 0);
				foreach (var f in t.GetFields(flags))
					if (!f.IsInitOnly || EngineType(t)) yield return f;
			}
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform ft)
			{
				if (ft is RectTransform fr && to is RectTransform tr) { tr.sizeDelta = fr.sizeDelta; tr.anchorMin = fr.anchorMin; tr.anchorMax = fr.anchorMax; tr.pivot = fr.pivot; }
				return;
			}
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			foreach (var f in Fields(from.GetType()))
			{
				if (f.IsLiteral) continue;
				f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map));
			}
		}

		static object Copy(object value, Type declared, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return value;
				case UnityEventBase e:
					var ev = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
					ev.persistent = e.persistent.Select(p => ((Object)Copy(p.target, typeof(Object), map), p.method, p.arg)).ToList();
					return ev;
				case Array a when a.Rank > 1: return null;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), a.GetType().GetElementType(), map), i);
					return arr;
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) copy.Add(Copy(item, typeof(object), map));
					return copy;
			}
			var type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || type.IsValueType || typeof(Delegate).IsAssignableFrom(type)) return value;
			if (type.IsDefined(typeof(SerializableAttribute), false) || EngineType(type))
			{
				var clone = Activator.CreateInstance(type, true);
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(clone, Copy(f.GetValue(value), f.FieldType, map));
				return clone;
			}
			return value;
		}
	}
}
