// Stand-in for the Unity engine's static services: Time (fixed 1/30 s frames, the mobile default frame rate), Random,
// Mathf, Input (set by the host), Screen, Application (scenes through the game's own scene code), Resources (placeholder
// files), Debug and attributes.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		/// <summary>One frame's length: 1/30 s, the mobile default frame rate.</summary>
		internal const double frameLength = 1.0 / 30.0;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return (float)frameLength; } }
		public static int frameCount { get { return EngineHost.frame; } }
	}

	public static class Random {
		internal static System.Random rnd = new System.Random();
		public static int Range(int min, int max) {
			if (min < max) return min + rnd.Next(max - min);
			if (min == max) return min;
			return max + 1 + rnd.Next(min - max);
		}
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
		public static void InitState(int seed) { rnd = new System.Random(seed); }
	}

	public static class Mathf {
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input {
		internal static bool mouseDown;
		internal static KeyCode keyDown = KeyCode.None;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public enum RuntimePlatform { Android }
	public enum SystemLanguage { English, Japanese }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>The device's language: Japanese when the process's UI culture (from LANG) is Japanese, else English.</summary>
		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		public static string loadedLevelName { get; internal set; } = "";
		public static string dataPath { get { return Path.GetDirectoryName(PlayerPrefs.FilePath); } }
		/// <summary>The scene changes at the end of the frame, through the game's own scene code.</summary>
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
		public static void Quit() { EngineHost.quitRequested = true; Console.WriteLine("(the game quits)"); }
		public static void OpenURL(string url) { Console.WriteLine("(open " + url + ")"); }
		/// <summary>Writes a blank PNG of the screen's size (nothing is rendered here).</summary>
		public static void CaptureScreenshot(string path) {
			Png.WriteBlank(path, Screen.width, Screen.height);
			Console.WriteLine("(screenshot " + path + ")");
		}
	}

	public static class Resources {
		/// <summary>Finds Resources/NAME.png (a Texture) or Resources/NAME.wav (an AudioClip) beside the program.</summary>
		public static Object Load(string path) {
			string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(baseName + ".png")) return new Texture { name = path };
			if (File.Exists(baseName + ".wav")) return new AudioClip { name = path };
			return null;
		}
	}

	public static class Debug {
		public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { EngineHost.LogError(message == null ? "Null" : message.ToString()); }
	}

	public sealed class SerializeField : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

// MainerWindow names this namespace (Unity's UI kit); nothing in it is used.
namespace UnityEngine.UI { internal static class UnusedNamespace { } }
