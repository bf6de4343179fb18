using System;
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
		PlayerPrefs.DeleteAll();
		foreach (Type t in typeof(GlobalParam).Assembly.GetTypes()) {
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
		save?.Invoke();
		EngineHost.Load(scene);
		EngineHost.Frame();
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
