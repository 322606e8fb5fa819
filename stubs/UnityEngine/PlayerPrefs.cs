// Stand-in for the Unity engine's PlayerPrefs: kept in memory, read at first use from the file that
// the environment variable PLAYERPREFS names (playerprefs.txt in the working folder by default),
// written by Save(). One line a key: type, key and value, separated by tabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class PlayerPrefs {
		private static Dictionary<string, object> values;
		private static string file;

		private static Dictionary<string, object> Values {
			get {
				if (values == null) {
					Load(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
				}
				return values;
			}
		}

		internal static void Load(string path) {
			file = path;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) {
				return;
			}
			foreach (var line in File.ReadAllLines(path)) {
				var part = line.Split('\t');
				if (part.Length != 3) {
					continue;
				}
				if (part[0] == "int") {
					values[part[1]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				} else if (part[0] == "float") {
					values[part[1]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				} else {
					values[part[1]] = part[2];
				}
			}
		}

		private static T Get<T>(string key, T defaultValue) {
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) {
			return Get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue) {
			return Get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue) {
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void Save() {
			var lines = new List<string>();
			foreach (var pair in Values) {
				var type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}
	}
}
