// Stand-in for the Unity player loop: the host program's part (scenes, frames, keys, prefabs, reset).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static partial class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
		internal static Stopwatch clock = Stopwatch.StartNew();
		internal static int frame, building;
		internal static bool inFrame;
		internal static string pendingLevel;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> magic = new Dictionary<(Type, string), MethodInfo>();

		public static event Action Resetting;
		public static bool QuitRequested { get; internal set; }

		public static void Reset(string persistentDataPath) {
			foreach (var go in objects) {
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			keysDown.Clear();
			keysPressed.Clear();
			scenes.Clear();
			frame = building = 0;
			pendingLevel = null;
			QuitRequested = false;
			clock.Restart();
			Application.persistentDataPath = persistentDataPath;
			Resetting?.Invoke();
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out var build)) {
				Debug.LogError("Host.LoadScene() - no scene named " + name);
				return;
			}
			foreach (var go in objects.ToArray()) {
				if (!go.destroyed && go.tr.p is null && !go.dontDestroy) DestroyNow(go);
			}
			Purge();
			building++;
			try {
				build();
			} finally {
				building--;
			}
			if (building > 0) return;
			foreach (var mb in behaviours.ToArray()) {
				if (!mb.destroyed && mb.go.live && mb.go.activeInHierarchy) mb.Activate();
			}
		}

		public static void Step(int frames = 1) {
			for (int n = 0; n < frames; n++) {
				inFrame = true;
				keysDown = keysPressed;
				keysPressed = new HashSet<KeyCode>();
				for (int i = 0; i < behaviours.Count; i++) {
					var mb = behaviours[i];
					if (!mb.started && mb.awoken && mb.runs) {
						mb.started = true;
						mb.Call("Start");
					}
				}
				// Only Start and Update run each frame here; Unity also calls FixedUpdate,
				// LateUpdate and other per-frame callbacks, which this loop never invokes.
				foreach (var mb in behaviours.ToArray()) if (mb.started && mb.runs) mb.Call("Update");
				foreach (var c in coroutines.ToArray()) c.Tick();
				inFrame = false;
				frame++;
				while (pendingDestroy.Count > 0) {
					var o = pendingDestroy[0];
					pendingDestroy.RemoveAt(0);
					DestroyNow(o);
				}
				Purge();
				keysDown.Clear();
				if (pendingLevel != null) {
					string level = pendingLevel;
					pendingLevel = null;
					LoadScene(level);
				}
			}
		}

		public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(Math.Round(seconds * 60.0, 3))); }
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void MakePrefab(GameObject root) { root.asset = true; }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.live).ToList(); }

		internal static void Refresh(GameObject root) {
			foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true)) {
				if (!mb.go.live || !mb.go.activeInHierarchy) mb.Deactivate();
				else if (building == 0) mb.Activate();
			}
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (var child in go.tr.children.ToArray()) DestroyNow(child.go);
				foreach (var mb in go.GetComponents<MonoBehaviour>()) Ending(mb);
				go.tr.p?.children.Remove(go.tr);
				foreach (var c in go.components) c.destroyed = true;
			} else if (o is Component c) {
				// A Transform alone is silently left in place here; Unity refuses to destroy a
				// Transform component and logs an error.
				if (c is Transform) return;
				if (c is MonoBehaviour mb) Ending(mb);
				c.go.components.Remove(c);
			}
			o.destroyed = true;
		}

		static void Ending(MonoBehaviour mb) {
			mb.Deactivate();
			if (mb.awoken) mb.Call("OnDestroy");
		}

		static void Purge() {
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static MethodInfo Magic(Type type, string name) {
			if (!magic.TryGetValue((type, name), out var m)) magic[(type, name)] = m = FindMethod(type, name, p => p.Length == 0);
			return m;
		}

		internal static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits) {
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType) {
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && !m.IsGenericMethodDefinition && fits(m.GetParameters())) return m;
				}
			}
			return null;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
