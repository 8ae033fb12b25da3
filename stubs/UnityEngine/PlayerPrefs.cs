// Stand-in for the Unity engine's PlayerPrefs: int, float and string values kept apart, saved on
// every change to the file named by the GAME_PREFS setting (default playerprefs.txt).
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path = "playerprefs.txt";

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteKey(string key) {
			if(values.Remove(key))
				Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		static void Set(string key, object value) {
			values[key] = value;
			Save();
		}

		// One entry a line: type letter (i, f, s), tab, key, tab, value; \ \t \n \r escaped.
		internal static void Load(string file) {
			path = file;
			values.Clear();
			if(!File.Exists(path))
				return;
			foreach(string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if(parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if(parts[0] == "i")
					values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if(parts[0] == "f")
					values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else if(parts[0] == "s")
					values[key] = text;
			}
		}

		static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < s.Length; i++) {
				if(s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
