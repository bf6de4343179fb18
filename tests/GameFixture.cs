using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the phone does, from an empty save in a file of the test run's own.</summary>
public static class Game {
	/// <summary>Empty save (then <paramref name="save"/> writes what the test needs), fresh statics, the scene loaded
	/// through the game's own scene code, and its first frame.</summary>
	public static void Start(Action save = null, string scene = "Main") {
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.txt"));
		EngineHost.Reset();
		UnityEngine.Random.InitState(0);
		PlayerPrefs.DeleteAll();
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GlobalParam).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
		}
		foreach (var kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
		// The phone speaks Japanese unless the test's save sets another language.
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ja-JP");
		save?.Invoke();
		EngineHost.Load(scene);
		EngineHost.Frame();
	}

	/// <summary>The game's static fields as they were before any test ran.</summary>
	static Dictionary<FieldInfo, object> initial;

	static object Copy(object v) {
		if (v is Array a) return a.Clone();
		if (v is IList list && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), list);
		return v;
	}

	/// <summary>A saved game past the opening story.</summary>
	public static void Resume(Action save = null) {
		Start(() => { PlayerPrefs.SetInt("OpningEvenEndFlg", 1); save?.Invoke(); });
	}

	public static string Click(string name) {
		string result = EngineHost.Click(name);
		Assert.Equal("clicked " + name, result);
		return result;
	}

	public static UILabel Label(string name) { return EngineHost.Find(name).GetComponent<UILabel>(); }
}
