// Stand-in for the Unity engine's PlayerPrefs: values kept in memory and written to a text file on Save(). The file is
// $GAME_PREFS, or prefs.txt in the user's config folder, so a new run goes on from the save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		internal static string FilePath {
			get {
				string env = Environment.GetEnvironmentVariable("GAME_PREFS");
				if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "idle-dungeon", "prefs.txt");
			}
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string v = Unescape(p[2]);
					values[Unescape(p[1])] = p[0] == "i" ? int.Parse(v) : (object)v;
				}
				return values;
			}
		}

		/// <summary>
		/// This stub has no overload taking a default value, unlike Unity's GetInt(key,
		/// defaultValue), so a missing key, or one holding a string, always gives 0.
		/// </summary>
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>Every key and value, sorted by key (for the host's prefs command).</summary>
		internal static SortedDictionary<string, object> All { get { return new SortedDictionary<string, object>(Values, StringComparer.Ordinal); } }

		/// <summary>
		/// The whole store is rewritten as one text file of tab-separated type, key and value
		/// lines, while Unity writes to its platform store, such as the registry on Windows.
		/// </summary>
		public static void Save() {
			var sb = new StringBuilder();
			foreach (var kv in All) {
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return sb.ToString();
		}
	}
}
