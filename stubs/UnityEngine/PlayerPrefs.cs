// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in PlayerPrefs.txt in the current directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	// One line per key: key<TAB>int|float|string<TAB>value
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> s_prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (s_prefs != null)
					return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File)) {
						var p = line.Split('\t', 3);
						if (p.Length < 3)
							continue;
						var inv = CultureInfo.InvariantCulture;
						if (p[1] == "int" && int.TryParse(p[2], NumberStyles.Integer, inv, out int i))
							s_prefs[p[0]] = i;
						else if (p[1] == "float" && float.TryParse(p[2], NumberStyles.Float, inv, out float f))
							s_prefs[p[0]] = f;
						else if (p[1] == "string")
							s_prefs[p[0]] = p[2];
					}
				return s_prefs;
			}
		}

		public static void DeleteAll() { Prefs.Clear(); }

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }

		public static void Save()
		{
			if (s_prefs == null)
				return;
			var sb = new StringBuilder();
			foreach (var pair in s_prefs) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				sb.Append(pair.Key).Append('\t').Append(type).Append('\t')
					.Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			System.IO.File.WriteAllText(File, sb.ToString());
		}
	}
}
