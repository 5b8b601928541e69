// Stand-in for UnityEngine.Object, Component and Behaviour: identity, destroyed == null, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) {
			if (!IsNull(obj)) Host.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original) {
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) {
				var clone = (Object)original.MemberwiseClone();
				clone.id = ++nextId;
				return clone;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var copies = new List<GameObject>();
			var root = CopyTree(src, null, map, pairs, copies);
			foreach (var (s, c) in pairs) {
				for (var t = s.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Every instance field without [NonSerialized] is copied here, private
						// ones included, whereas Unity copies only serialized fields (public, or
						// marked with [SerializeField]).
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(c, Remap(f.GetValue(s), map));
					}
				}
			}
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			if (Host.building == 0) {
				foreach (var go in copies) {
					foreach (var mb in go.GetComponents<MonoBehaviour>()) {
						if (go.activeInHierarchy) mb.Activate();
					}
				}
			}
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs, List<GameObject> copies) {
			var go = new GameObject(src.name, true);
			go.activeSelfField = src.activeSelfField;
			map[src] = go;
			copies.Add(go);
			foreach (var sc in src.components) {
				var cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				go.Attach(cc);
				map[sc] = cc;
				pairs.Add((sc, cc));
			}
			go.tr.p = parent;
			parent?.children.Add(go.tr);
			foreach (var child in src.tr.children) CopyTree(child.go, go.tr, map, pairs, copies);
			return go;
		}

		static object Remap(object v, Dictionary<object, object> map) {
			object m;
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out m) ? m : o;
				case Delegate d: return d.Target != null && map.TryGetValue(d.Target, out m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d;
				case UnityEventBase e: return e.Clone(x => (Delegate)Remap(x, map));
				case Array a when a.Rank == 1:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Remap(x, map));
					return list;
				default: return v;
			}
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }


		public void SendMessage(string methodName, object value) {
			foreach (var c in go.components.ToArray()) {
				var t = c.GetType();
				MethodInfo m = null;
				if (value != null) m = Host.FindMethod(t, methodName, p => p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value));
				m = m ?? Host.FindMethod(t, methodName, p => p.Length == 0)
					?? Host.FindMethod(t, methodName, p => p.Length == 1 && !p[0].ParameterType.IsValueType);
				// A message that no component handles is silently dropped here, whereas Unity's
				// default RequireReceiver option logs an error.
				if (m != null) Host.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				EnabledChanged();
			}
		}
		internal virtual void EnabledChanged() { }
	}
}
