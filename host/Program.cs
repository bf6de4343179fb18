// The start: plays the phone's part. Loads the Main scene, then reads one command a line from standard input
// (see README.md) and prints what each did, until `quit`, the end of input or the game's own quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program {
	static void Main() {
		Console.OutputEncoding = Encoding.UTF8;
		// Quit runs even when Play throws or returns early on `quit`, so the engine is always shut
		// down.
		try { Play(); } finally { EngineHost.Quit(); }
	}

	static void Play() {
		EngineHost.Load("Main");
		EngineHost.Frame();
		Console.WriteLine("Scene " + Application.loadedLevelName + " loaded. Commands: click NAME [N], tap, key NAME, type NAME TEXT, scroll NAME DY, wait SECONDS, show, prefs, quit");
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null) {
			// At most three parts, so the TEXT of `type NAME TEXT` keeps its inner spaces. Empty
			// entries are dropped, so repeated spaces between words don't count.
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				switch (w[0]) {
					case "click" when w.Length == 3 && int.TryParse(w[2], out int nth): Console.WriteLine(EngineHost.Click(w[1], nth)); break;
					// The name may contain spaces. Everything after "click " (six characters) is
					// the name. `click A B 2` is caught by the case above, which reads 2 as N.
					case "click" when w.Length >= 2: Console.WriteLine(EngineHost.Click(line.Trim().Substring(6).Trim())); break;
					case "tap": Console.WriteLine(EngineHost.Tap()); break;
					case "key" when w.Length == 2:
						if (Enum.TryParse(w[1], true, out KeyCode key)) Console.WriteLine(EngineHost.Key(key));
						else Console.WriteLine("no key " + w[1] + " (keys: " + string.Join(", ", Enum.GetNames<KeyCode>()) + ")");
						break;
					case "type" when w.Length == 3: Console.WriteLine(EngineHost.Type(w[1], w[2])); break;
					// Invariant culture, so "0.5" parses the same on every system locale.
					case "scroll" when w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy):
						Console.WriteLine(EngineHost.Scroll(w[1], dy)); break;
					case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s):
						EngineHost.Run(s);
						Console.WriteLine("waited " + s + " s (scene " + Application.loadedLevelName + ")");
						break;
					case "show": Console.Write(EngineHost.Show()); break;
					case "prefs": Console.Write(EngineHost.Prefs()); break;
					case "quit": return;
					default: Console.WriteLine("not understood: " + line.Trim()); break;
				}
			} catch (Exception e) {
				// A failing command is reported and the loop goes on to the next line.
				Console.WriteLine("failed: " + e.Message);
			}
		}
	}
}
