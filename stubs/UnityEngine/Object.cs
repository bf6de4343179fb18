// Stand-in for the Unity engine's Object: names, "fake null" after Destroy, deferred and timed Destroy, and Instantiate,
// which deep-copies a GameObject with its children and components and re-points references inside the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		internal bool keepOnLoad;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (obj == null) return;
			EngineHost.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object {
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(src, null, map);
			copy.transform.localPosition = src.transform.position;
			copy.transform.localScale = src.transform.localScale;
			copy.transform.localRotation = src.transform.rotation;
			Finish(copy, map);
			return (T)map[original];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object o = Instantiate(original);
			Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
			t.localPosition = position;
			t.localRotation = rotation;
			return o;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name, false);
			go.activeSelf = src.activeSelf;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Finish(GameObject copy, Dictionary<object, object> map) {
			foreach (var pair in new List<KeyValuePair<object, object>>(map)) {
				if (!(pair.Key is Component c) || c is Transform) continue;
				if (c is Behaviour b) ((Behaviour)pair.Value).enabledFlag = b.enabledFlag;
				// Every instance field is copied, private unserialized ones included, while
				// Unity's Instantiate copies only serialized fields and leaves the others as a new
				// instance sets them.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, CopyValue(f.GetValue(c), map));
			}
			EngineHost.Register(copy);
		}

		/// <summary>Copies a field's value as Unity's serializer does: lists, arrays and event delegates by value,
		/// references into the copied hierarchy pointed at their copies.</summary>
		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			if (v is Delegate d) {
				if (d.Target != null && map.TryGetValue(d.Target, out object target)) return Delegate.CreateDelegate(d.GetType(), target, d.Method);
				return d;
			}
			if (v is Array a) {
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			if (type.Name == "EventDelegate") {
				object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			// Other reference values, instances of serializable classes among them, stay shared
			// with the original here, while Unity gives the copy its own instances of serializable
			// classes.
			return v;
		}
	}
}
