// Stand-in for Unity's PlayerPrefs: keys kept in a plain text file (one key a line: type, key, value), written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static string sFilePath = "PlayerPrefs.prefs";
		static Dictionary<string, object> sValues;

		public static string FilePath {
			get { return sFilePath; }
			set { sFilePath = value; sValues = null; }
		}

		internal static void Unload() {
			sValues = null;
		}

		static Dictionary<string, object> Values {
			get {
				if (sValues == null) Load();
				return sValues;
			}
		}

		public static int GetInt(string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static float GetFloat(string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f;
		}

		public static string GetString(string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type, text;
				if (kv.Value is int) { type = "int"; text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { type = "float"; text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "string"; text = (string)kv.Value; }
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(sFilePath, sb.ToString());
		}

		static void Load() {
			sValues = new Dictionary<string, object>();
			if (!File.Exists(sFilePath)) return;
			foreach (string line in File.ReadAllText(sFilePath).Split('\n')) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if (parts[0] == "int") sValues[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "float") sValues[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else sValues[key] = text;
			}
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
