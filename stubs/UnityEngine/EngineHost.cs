// Part of the Unity engine stand-in: the frame loop (fixed 1/30 s frames, the mobile default frame rate, Unity's order of
// messages) and the small face that the host and the tests use to play the phone: load a scene, run frames, press buttons,
// tap, keys, scroll, show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class EngineHost {
		internal class Invocation { internal MonoBehaviour target; internal string method; internal double due; internal bool cancelled; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static int frame;
		/// <summary>The host's press, typing or drag, delivered in the next frame after Start, as NGUI's camera does in its Update.</summary>
		static Action uiInput;

		/// <summary>Errors the game raised (exceptions in its code, missing Invoke targets); Unity logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Debug.Log lines are printed only when this is on.</summary>
		public static bool Verbose;
		public static bool quitRequested;

		// ---- the loop ----

		internal static MethodInfo FindMethod(Type type, string name, int args) {
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
				if (found != null) break;
			}
			return methods[(type, name, args)] = found;
		}

		internal static object Call(MonoBehaviour target, MethodInfo mi, object[] args) {
			try { return mi.Invoke(target, args); }
			catch (TargetInvocationException e) { LogError(target.GetType().Name + "." + mi.Name + ": " + e.InnerException); return null; }
		}

		internal static void Message(MonoBehaviour m, string name) {
			MethodInfo mi = FindMethod(m.GetType(), name, 0);
			if (mi != null) Call(m, mi, null);
		}

		internal static void Register(GameObject root) {
			var tree = new List<GameObject>();
			Collect(root, tree);
			foreach (GameObject g in tree) {
				if (!objects.Contains(g)) objects.Add(g);
				foreach (Component c in g.components) if (c is MonoBehaviour m && !behaviours.Contains(m)) behaviours.Add(m);
			}
			if (loading) return;
			foreach (GameObject g in tree)
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m) m.Activate();
		}
		static void Collect(GameObject g, List<GameObject> list) {
			list.Add(g);
			foreach (Transform child in g.transform.children) Collect(child.gameObject, list);
		}

		internal static void Step(Coroutine co) {
			co.lastFrame = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogError(co.owner.GetType().Name + "." + co.method + ": " + e); more = false; }
			if (!more || co.stopped) { co.stopped = true; coroutines.Remove(co); return; }
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds - 1e-6 : 0;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner && (name == null || co.method == name)) co.stopped = true;
		}

		/// <summary>One frame: Start, Update, due Invokes and coroutines, 2-D physics, LateUpdate, the render probe,
		/// due Destroys, then a pending scene change.</summary>
		public static void Frame() {
			frame++;
			Time.now += Time.frameLength;
			Starts();
			Action input = uiInput;
			uiInput = null;
			if (input != null) { input(); Starts(); }
			Each("Update");
			coroutines.RemoveAll(c => c.stopped || c.owner.destroyed);
			// Unity keeps Invokes and waiting coroutines in one queue of delayed calls and runs the due ones by due time.
			foreach (object call in invokes.Where(i => i.due <= Time.now + 1e-6).Select(i => (due: i.due, call: (object)i))
					.Concat(coroutines.Where(c => Time.now >= c.resumeAt).Select(c => (due: c.resumeAt, call: (object)c)))
					.OrderBy(d => d.due).Select(d => d.call).ToList()) {
				if (call is Coroutine co) {
					if (!co.stopped && !co.owner.destroyed && co.lastFrame != frame) Step(co);
					continue;
				}
				var i = (Invocation)call;
				invokes.Remove(i);
				if (i.cancelled || i.target.destroyed) continue;
				MethodInfo mi = FindMethod(i.target.GetType(), i.method, 0);
				if (mi == null) LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.target, mi, null);
			}
			foreach (Rigidbody2D b in bodies.ToArray()) if (!b.destroyed && b.gameObject.activeInHierarchy) b.Step(Time.deltaTime);
			Each("LateUpdate");
			Camera cam = Camera.main;
			if (cam != null) {
				Camera.current = cam;
				foreach (MonoBehaviour m in behaviours.ToArray())
					if (!m.destroyed && m.gameObject.activeInHierarchy && cam.Sees(m.transform.position) && FindMethod(m.GetType(), "OnWillRenderObject", 0) != null)
						Message(m, "OnWillRenderObject");
				Camera.current = null;
			}
			foreach (var d in destroys.Where(d => d.Value <= Time.now + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			if (pendingLevel != null) Load(pendingLevel);
		}
		static void Starts() {
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.destroyed && m.enabledFlag && !m.started && m.gameObject.activeInHierarchy) { m.started = true; Message(m, "Start"); }
		}
		static void Each(string message) {
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.destroyed && m.started && m.enabledFlag && m.gameObject.activeInHierarchy) Message(m, message);
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				var tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject x in tree)
					if (x.activeInHierarchy) foreach (Component c in x.components) if (c is MonoBehaviour m) m.Deactivate();
				g.transform.SetParentLocal(null);
				foreach (GameObject x in tree) {
					x.destroyed = true;
					objects.Remove(x);
					foreach (Component c in x.components) Forget(c);
				}
			} else if (o is Component c && !(c is Transform)) {
				if (c is MonoBehaviour m && c.gameObject.activeInHierarchy) m.Deactivate();
				c.gameObject.components.Remove(c);
				Forget(c);
			}
		}
		static void Forget(Component c) {
			c.destroyed = true;
			if (c is MonoBehaviour m) {
				behaviours.Remove(m);
				invokes.RemoveAll(i => i.target == (object)m);
				StopCoroutines(m, null);
			}
		}

		// ---- the face for the host and the tests ----

		/// <summary>A fresh start: drops every object, pending Invoke, coroutine, Destroy and input, and sets the clock back to 0
		/// (the save stays).</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); bodies.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); Errors.Clear();
			pendingLevel = null;
			uiInput = null;
			Time.now = 0;
			frame = 0;
			quitRequested = false;
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			Application.loadedLevelName = "";
		}

		/// <summary>Makes go a prefab, as a scene file's prefab asset is: it keeps its own active flag (so copies are
		/// active) but is outside the running scene: no messages, not found. Instantiate's copies are ordinary objects.</summary>
		public static void MakePrefab(GameObject go) { go.prefab = true; }

		/// <summary>Replaces the scene at once: the current objects go, and the game's NAME+"Scene".Build() makes the new one.</summary>
		public static void Load(string name) {
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
			bodies.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = name;
			if (!scenes.TryGetValue(name, out Type scene))
				scenes[name] = scene = System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(f => { try { return Assembly.LoadFrom(f); } catch (BadImageFormatException) { return null; } })
					.Select(a => a?.GetType(name + "Scene")).FirstOrDefault(t => t != null);
			if (scene == null) { Console.WriteLine("(scene " + name + " is not built here)"); return; }
			loading = true;
			try { scene.GetMethod("Build").Invoke(null, null); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) m.Activate();
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.frameLength); i > 0 && !quitRequested; i--) Frame();
		}

		/// <summary>The first active object, in the order Show lists them, named NAME, or whose path ends with NAME when it
		/// holds a '/'.</summary>
		public static GameObject Find(string name) {
			return Active().FirstOrDefault(g => Named(g, name));
		}
		static bool Named(GameObject g, string name) { return g.name == name || name.Contains('/') && Path(g).EndsWith("/" + name); }

		/// <summary>Presses the active button named NAME, the nth of those that share the name in the order Show lists them
		/// (NGUI's camera sends it OnClick), then runs a frame.</summary>
		public static string Click(string name, int nth = 1) {
			GameObject g = Active().Where(o => Named(o, name) && o.GetComponent<UIButton>() != null).ElementAtOrDefault(nth - 1);
			if (nth > 1) name += " " + nth;
			if (g == null) return "no active button " + name;
			if (!g.GetComponent<UIButton>().enabled) return name + " is disabled";
			uiInput = () => g.SendMessage("OnClick");
			Frame();
			return "clicked " + name;
		}

		public static string Tap() { Input.mouseDown = true; Frame(); return "tapped"; }
		public static string Key(KeyCode key) { Input.keyDown = key; Frame(); return "pressed " + key; }

		public static string Type(string name, string text) {
			GameObject g = Find(name);
			UIInput input = g == null ? null : g.GetComponentInChildren<UIInput>();
			if (input == null) return "no active input " + name;
			uiInput = () => input.value = text;
			Frame();
			return "typed into " + name;
		}

		public static string Scroll(string name, float dy) {
			GameObject g = Find(name);
			UIScrollView view = g == null ? null : g.GetComponent<UIScrollView>();
			if (view == null) return "no active scroll view " + name;
			if (!view.enabled) return name + " is disabled";
			uiInput = () => view.MoveAbsolute(new Vector3(0f, dy, 0f));
			Frame();
			return "scrolled " + name;
		}

		/// <summary>Every active label's text, sprite's name, bar's value and button's state, by object path.</summary>
		public static string Show() {
			var sb = new StringBuilder();
			foreach (GameObject g in Active()) {
				var parts = new List<string>();
				foreach (Component c in g.components) {
					if (c is UILabel l && l.enabled) parts.Add("\"" + l.text.Replace("\n", "\\n") + "\"");
					else if (c is UISprite s && s.enabled && !string.IsNullOrEmpty(s.spriteName)) parts.Add("sprite " + s.spriteName);
					else if (c is UIProgressBar p) parts.Add("bar " + p.value.ToString("0.00"));
					else if (c is UIButton b) parts.Add(b.enabled ? "[button]" : "[button, disabled]");
				}
				if (parts.Count > 0) sb.Append(Path(g)).Append(": ").Append(string.Join(" ", parts)).Append('\n');
			}
			return sb.ToString();
		}
		/// <summary>The active objects, each root's tree depth first.</summary>
		static IEnumerable<GameObject> Active() { return objects.Where(o => o.transform.parent == null).ToList().SelectMany(Active); }
		static IEnumerable<GameObject> Active(GameObject g) {
			if (!g.activeInHierarchy) yield break;
			yield return g;
			foreach (Transform child in g.transform.children.ToArray()) foreach (GameObject o in Active(child.gameObject)) yield return o;
		}
		static string Path(GameObject g) { return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name; }

		/// <summary>The app closes: every active behaviour gets OnApplicationQuit, then PlayerPrefs are written, as Unity does.</summary>
		public static void Quit() {
			foreach (MonoBehaviour m in behaviours.ToArray()) if (!m.destroyed && m.gameObject.activeInHierarchy) Message(m, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Every saved key and value, one a line.</summary>
		public static string Prefs() {
			return string.Concat(PlayerPrefs.All.Select(kv => kv.Key + " = " + kv.Value + "\n"));
		}

		internal static void Log(string message) { if (Verbose) Console.Error.WriteLine(message); }
		internal static void LogError(string message) { Errors.Add(message); Console.Error.WriteLine("error: " + message); }
	}
}
