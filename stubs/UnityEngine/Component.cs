// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: lifecycle messages found by name,
// Invoke/CancelInvoke by name and coroutines started and stopped by name, run by EngineHost's frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (this is MonoBehaviour m && gameObject.activeInHierarchy && !EngineHost.loading)
					EngineHost.Message(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void Activate() {
			if (!awoken) { awoken = true; EngineHost.Message(this, "Awake"); }
			if (enabledFlag && !destroyed) EngineHost.Message(this, "OnEnable");
		}
		internal void Deactivate() {
			if (enabledFlag && awoken) EngineHost.Message(this, "OnDisable");
			EngineHost.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = Time.now + time });
		}
		public void CancelInvoke(string methodName) {
			foreach (var i in EngineHost.invokes) if (i.target == this && i.method == methodName) i.cancelled = true;
			EngineHost.invokes.RemoveAll(i => i.cancelled);
		}

		/// <summary>Runs the named IEnumerator method at once up to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(string methodName) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			MethodInfo mi = EngineHost.FindMethod(GetType(), methodName, 0);
			// A name with no matching parameterless method leaves mi null, and this line then
			// throws. Unity instead logs that the coroutine couldn't be started.
			var co = new Coroutine { owner = this, method = methodName, routine = (IEnumerator)mi.Invoke(this, null) };
			EngineHost.coroutines.Add(co);
			EngineHost.Step(co);
			return co;
		}
		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int lastFrame = -1;
		internal bool stopped;
	}
}
