// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, positions (no scale/rotation applied), rect sizes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform p;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return p; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (t.p is object) t = t.p; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position {
			get { return p is null ? localPosition : p.position + localPosition; }
			set { localPosition = p is null ? value : value - p.position; }
		}

		public Quaternion rotation {
			get { return p is null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			for (var t = parent; t is object; t = t.p) if (ReferenceEquals(t, this)) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			p?.children.Remove(this);
			p = parent;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			Host.Refresh(go);
		}

		public Transform FindChild(string name) { return Find(name); }

		public Transform Find(string name) {
			var t = this;
			foreach (var part in name.Split('/')) t = t?.children.FirstOrDefault(c => c.name == part);
			return t;
		}

		public void SetAsLastSibling() {
			if (p is null) return;
			p.children.Remove(this);
			p.children.Add(this);
		}

	}

	public class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }
		public enum Edge { Left, Right, Top, Bottom }

		Vector2 min, max;

		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// The rect is always centred and sized by sizeDelta alone; in Unity, anchors that are
		/// apart add the parent's size, and the pivot shifts the rect.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Setting an offset only moves anchoredPosition to the midpoint of the two offsets and
		/// leaves sizeDelta unchanged, whereas Unity also resizes the rect.
		/// </summary>
		public Vector2 offsetMin { get { return min; } set { min = value; anchoredPosition = (min + max) / 2; } }
		public Vector2 offsetMax { get { return max; } set { max = value; anchoredPosition = (min + max) / 2; } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			var s = sizeDelta;
			if (axis == Axis.Horizontal) s.x = size; else s.y = size;
			sizeDelta = s;
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) {
			Vector2 ps = (p as RectTransform)?.sizeDelta ?? Vector2.zero, a = anchoredPosition;
			SetSizeWithCurrentAnchors(edge <= Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
			switch (edge) {
				case Edge.Left: a.x = -ps.x / 2 + inset + size / 2; break;
				case Edge.Right: a.x = ps.x / 2 - inset - size / 2; break;
				case Edge.Top: a.y = ps.y / 2 - inset - size / 2; break;
				default: a.y = -ps.y / 2 + inset + size / 2; break;
			}
			anchoredPosition = a;
		}
	}
}
