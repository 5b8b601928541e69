// Stand-in for the PreviewLabs PlayerPrefs plug-in: typed key/values kept in a file, written by Flush.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs {
	public static class PlayerPrefs {

		class Store {
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static PlayerPrefs() {
			Host.Resetting += () => store = null;
		}

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Store Prefs {
			get {
				if (store == null) {
					store = new Store();
					if (File.Exists(FilePath)) {
						try {
							store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store();
						} catch (JsonException ex) {
							Debug.LogError("PlayerPrefs.Load() - unreadable " + FilePath + ": " + ex.Message);
						}
					}
				}
				return store;
			}
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			float value;
			return Prefs.Floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			DeleteKey(key);
			Prefs.Floats[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Prefs.Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			DeleteKey(key);
			Prefs.Ints[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Prefs.Strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			DeleteKey(key);
			Prefs.Strings[key] = value;
		}

		public static bool HasKey(string key) {
			return Prefs.Floats.ContainsKey(key) || Prefs.Ints.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			Prefs.Floats.Remove(key);
			Prefs.Ints.Remove(key);
			Prefs.Strings.Remove(key);
		}

		public static void DeleteAll() {
			store = new Store();
		}

		public static void Flush() {
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
