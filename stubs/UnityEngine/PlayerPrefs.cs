// Stand-in for UnityEngine's PlayerPrefs: int, float and string values kept in a JSON file in Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		private class Store {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		private static Store store;
		private static string storePath;

		private static Store Current {
			get {
				string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (store == null || path != storePath) {
					storePath = path;
					store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : null;
					if (store == null) store = new Store();
				}
				return store;
			}
		}

		public static bool HasKey(string key) {
			Store s = Current;
			return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue) {
			float value;
			return Current.floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Each setter (and DeleteKey, DeleteAll) writes the whole file at once, while Unity keeps
		/// changes in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) {
			Remove(key);
			Current.ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value) {
			Remove(key);
			Current.floats[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			Remove(key);
			Current.strings[key] = value;
			Save();
		}

		public static void DeleteKey(string key) {
			Remove(key);
			Save();
		}

		public static void DeleteAll() {
			store = new Store();
			Save();
		}

		public static void Save() {
			Store s = Current;
			File.WriteAllText(storePath, JsonConvert.SerializeObject(s, Formatting.Indented));
		}

		internal static void Forget() {
			store = null;
		}

		private static void Remove(string key) {
			Store s = Current;
			s.ints.Remove(key);
			s.floats.Remove(key);
			s.strings.Remove(key);
		}
	}
}
