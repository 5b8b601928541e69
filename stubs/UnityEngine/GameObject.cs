// Stand-in for UnityEngine.GameObject: components, active flags, hierarchy queries, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool activeSelfField = true, asset, dontDestroy;

		public GameObject(string name) : this(name, true) { Attach(new Transform()); }

		internal GameObject(string name, bool bare) {
			this.name = name;
			Host.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (tr.p is null || tr.p.go.activeInHierarchy); } }
		internal bool live { get { return !destroyed && !tr.root.go.asset; } }

		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			activeSelfField = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (tr.GetType() != type) ReplaceTransform((Transform)Activator.CreateInstance(type, true));
				return tr;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && Host.building == 0 && live && activeInHierarchy) mb.Activate();
			return c;
		}

		internal void Attach(Component c) {
			c.go = this;
			components.Add(c);
			if (c is Transform t) tr = t;
			if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
		}

		void ReplaceTransform(Transform n) {
			var o = tr;
			n.go = this;
			n.p = o.p;
			n.children = o.children;
			n.localPosition = o.localPosition;
			n.localRotation = o.localRotation;
			n.localScale = o.localScale;
			if (o.p is object) o.p.children[o.p.children.IndexOf(o)] = n;
			foreach (var child in n.children) child.p = n;
			components[components.IndexOf(o)] = n;
			tr = n;
			o.destroyed = true;
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool all) {
			if (!all && !activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach (var child in tr.children) child.go.Collect(found, all);
		}

		/// <summary>
		/// Parents are searched whether or not they are active here, unlike Unity, which returns
		/// components only from active objects.
		/// </summary>
		public T GetComponentInParent<T>() {
			for (var t = tr; t is object; t = t.p) {
				var c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>
		/// Only an exact name matches here; Unity also reads a name containing slashes as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}
}
