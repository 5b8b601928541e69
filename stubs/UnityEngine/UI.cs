// Stand-in for Unity's uGUI components (UnityEngine.UI) and CanvasGroup: state only, no rendering.
using UnityEngine.Events;

namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI {
	public abstract class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
		public int resizeTextMaxSize = 40;
		public TextAnchor alignment;
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : MonoBehaviour {
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public float verticalNormalizedPosition = 1;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
	}

	public class GridLayoutGroup : MonoBehaviour {
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public RectOffset padding = new RectOffset();
		public Constraint constraint;
		public int constraintCount = 2;

		/// <summary>
		/// Children are laid out every frame in Update, from the top-left with each cell centred,
		/// without Unity's startCorner, startAxis or childAlignment settings.
		/// </summary>
		void Update() {
			var rt = transform as RectTransform;
			if (rt == null) {
				return;
			}
			float pw = rt.rect.width, ph = rt.rect.height;
			int count = constraintCount, i = 0;
			if (constraint == Constraint.Flexible) {
				count = (int)((pw - padding.left - padding.right + spacing.x) / (cellSize.x + spacing.x));
			}
			count = count < 1 ? 1 : count;
			bool byColumn = constraint == Constraint.FixedRowCount;
			foreach (Transform child in transform) {
				if (!child.gameObject.activeSelf) {
					continue;
				}
				int col = byColumn ? i / count : i % count, row = byColumn ? i % count : i / count;
				var childRect = child as RectTransform;
				if (childRect != null) {
					childRect.sizeDelta = cellSize;
				}
				child.localPosition = new Vector3(-pw / 2 + padding.left + col * (cellSize.x + spacing.x) + cellSize.x / 2,
					ph / 2 - padding.top - row * (cellSize.y + spacing.y) - cellSize.y / 2, child.localPosition.z);
				i++;
			}
		}
	}
}
