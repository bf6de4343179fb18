// Stand-in for the Unity engine's GameObject: components, tags, the active flag and its rules, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register) {
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (register) EngineHost.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } internal set { activeSelfFlag = value; } }
		public bool activeInHierarchy {
			get { return !destroyed && !prefab && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) {
				EngineHost.behaviours.Add(m);
				if (activeInHierarchy && !EngineHost.loading) m.Activate();
			}
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class {
			if (!activeInHierarchy) return null;
			T t = GetComponent<T>();
			if (t != null) return t;
			foreach (Transform child in transform.children) {
				t = child.gameObject.GetComponentInChildren<T>();
				if (t != null) return t;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : class {
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}
		void Collect<T>(List<T> list) where T : class {
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Collect(list);
		}

		/// <summary>Unity's activation rules: Awake (first time) and OnEnable for what becomes active, OnDisable and the end
		/// of every coroutine for what becomes inactive.</summary>
		public void SetActive(bool value) {
			if (value != activeSelfFlag) ChangeActive(() => activeSelfFlag = value);
		}
		/// <summary>Makes a change (the flag, or a new parent) and runs the lifecycle for what it activates or deactivates.</summary>
		internal void ChangeActive(Action change) {
			var tree = new List<GameObject>();
			Subtree(this, tree);
			var before = tree.ConvertAll(g => g.activeInHierarchy);
			change();
			if (EngineHost.loading) return;
			for (int i = 0; i < tree.Count; i++) {
				if (tree[i].activeInHierarchy == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray()) {
					if (!(c is MonoBehaviour m)) continue;
					if (before[i]) m.Deactivate(); else m.Activate();
				}
			}
		}
		static void Subtree(GameObject g, List<GameObject> list) {
			list.Add(g);
			foreach (Transform child in g.transform.children) Subtree(child.gameObject, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, true); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, false); }
		void SendMessage(string methodName, object value, bool noArg) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (!(c is MonoBehaviour m) || c.destroyed) continue;
				MethodInfo mi = noArg ? EngineHost.FindMethod(c.GetType(), methodName, 0) : EngineHost.FindMethod(c.GetType(), methodName, 1) ?? EngineHost.FindMethod(c.GetType(), methodName, 0);
				if (mi == null) continue;
				received = true;
				EngineHost.Call(m, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
			}
			// Unity reports a missing receiver as an error; this stub writes it as a plain log
			// line.
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindWithTag(string tag) {
			// An unknown tag gives null here, unlike Unity, which throws for a tag not defined in
			// the project.
			foreach (GameObject g in EngineHost.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}
}
