// Stand-in for Unity's engine services: Time, Input, Application, Resources, Debug, Screen, small asset types, enums.
using System;
using System.IO;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Time advances only with Host frames at a fixed 60 per second here, unlike Unity, where
		/// it follows real frame time.
		/// </summary>
		public static float time { get { return Host.frame / 60f; } }
		public static float deltaTime { get { return 1f / 60; } }
		public static float smoothDeltaTime { get { return 1f / 60; } }
		public static float realtimeSinceStartup { get { return (float)Host.clock.Elapsed.TotalSeconds; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public static class Application {
		static string dataPath;

		public static bool isEditor { get { return false; } }

		public static string persistentDataPath {
			get {
				string env = Environment.GetEnvironmentVariable("SCRAMBLE_DATA_PATH");
				return dataPath ?? (persistentDataPath = string.IsNullOrEmpty(env)
					? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Scramble") : env);
			}
			internal set {
				dataPath = value;
				if (value != null) Directory.CreateDirectory(value);
			}
		}

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL here; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }
	}

	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

		public static Object Load(string path, Type type) {
			// Only text assets read from .txt or .json files load here; Unity loads any asset
			// type.
			if (type != null && !type.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
			foreach (var ext in new[] { ".txt", ".json" }) {
				if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(file) };
			}
			return null;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { LogError(exception.ToString().Replace(Environment.NewLine, " | ")); }
	}

	public static class Screen {
		public static int width { get { return 640; } }
	}

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class ScriptableObject : Object { }
	public class Camera : Behaviour { }

	public enum TextAnchor { UpperCenter }
}
