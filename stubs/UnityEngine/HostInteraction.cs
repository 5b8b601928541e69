// Stand-in for a player's hands and eyes: the host's Tap, Drag, Scroll and screen description over the UI.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	public static partial class Host {
		public static bool Tap(string name) {
			var buttons = LiveObjects().Where(g => g.name == name && g.GetComponent<Button>() != null).ToList();
			var go = buttons.FirstOrDefault(ShownOnScreen);
			if (go == null) {
				Debug.LogWarning("Host.Tap() - " + (buttons.Count == 0 ? "no button named " : "not visible: ") + name);
				return false;
			}
			var button = go.GetComponent<Button>();
			if (!Pressable(button)) {
				Debug.LogWarning("Host.Tap() - not interactable: " + name);
				return false;
			}
			// Calls onClick directly, with no raycast, pointer events or transition, unlike a
			// click routed through Unity's EventSystem.
			button.onClick.Invoke();
			return true;
		}

		public static bool Drag(GameObject target, Vector2 to, int frames = 10) {
			var begins = target ? target.GetComponents<IBeginDragHandler>() : new IBeginDragHandler[0];
			var drags = target ? target.GetComponents<IDragHandler>() : new IDragHandler[0];
			var ends = target ? target.GetComponents<IEndDragHandler>() : new IEndDragHandler[0];
			if (begins.Length + drags.Length + ends.Length == 0) {
				Debug.LogWarning("Host.Drag() - nothing to drag: " + (target ? target.name : "null"));
				return false;
			}
			Vector2 from = target.transform.position;
			// Only handlers on the target itself get these events, and the pointer data carries
			// only a position; Unity's EventSystem also looks up the parent chain for a handler.
			foreach (var h in begins) h.OnBeginDrag(new PointerEventData { position = from });
			for (int i = 1; i <= frames; i++) {
				foreach (var h in drags) h.OnDrag(new PointerEventData { position = from + (to - from) * ((float)i / frames) });
				Step();
			}
			foreach (var h in ends) h.OnEndDrag(new PointerEventData { position = to });
			return true;
		}

		public static bool Scroll(string scrollRectName, float x) {
			var scroll = LiveObjects().Where(g => g.name == scrollRectName).Select(g => g.GetComponent<ScrollRect>())
				.FirstOrDefault(s => s != null && s.content != null);
			if (scroll == null) {
				Debug.LogWarning("Host.Scroll() - no ScrollRect named " + scrollRectName);
				return false;
			}
			var p = scroll.content.localPosition;
			scroll.content.localPosition = new Vector3(-x, p.y, p.z);
			scroll.onValueChanged.Invoke(new Vector2(0, scroll.verticalNormalizedPosition));
			return true;
		}

		public static GameObject FindVisible(string name) {
			return LiveObjects().FirstOrDefault(g => g.name == name && ShownOnScreen(g));
		}

		public static string Describe() {
			var lines = new List<KeyValuePair<Vector3, string>>();
			var covered = new HashSet<Text>();
			var shown = LiveObjects().Where(ShownOnScreen).ToList();
			foreach (var go in shown) {
				var button = go.GetComponent<Button>();
				if (button == null) {
					continue;
				}
				var texts = go.GetComponentsInChildren<Text>().Where(ReadableText).ToList();
				covered.UnionWith(texts);
				string label = string.Join(" ", texts.Select(OneLine));
				lines.Add(new KeyValuePair<Vector3, string>(go.transform.position, "[" + go.name + "]"
					+ (label.Length > 0 ? " " + label : "") + (Pressable(button) ? "" : " (disabled)")));
			}
			foreach (var go in shown) {
				var text = go.GetComponent<Text>();
				if (text != null && ReadableText(text) && !covered.Contains(text)) {
					lines.Add(new KeyValuePair<Vector3, string>(go.transform.position, go.name + ": " + OneLine(text)));
				}
			}
			return string.Join("\n", lines.OrderByDescending(l => Mathf.RoundToInt(l.Key.y)).ThenBy(l => l.Key.x).Select(l => l.Value));
		}

		static bool ShownOnScreen(GameObject go) {
			if (!go.activeInHierarchy || go.GetComponents<Graphic>().Any(g => !g.enabled)) {
				return false;
			}
			for (var t = go.transform; t != null; t = t.parent) {
				if (t.GetComponents<CanvasGroup>().Any(c => c.alpha <= 0)) {
					return false;
				}
			}
			return true;
		}

		static bool Pressable(Button button) {
			if (!button.interactable || !button.enabled) {
				return false;
			}
			for (var t = button.transform; t != null; t = t.parent) {
				if (t.GetComponents<CanvasGroup>().Any(c => !c.interactable || c.alpha <= 0)) {
					return false;
				}
			}
			return true;
		}

		static bool ReadableText(Text text) {
			return text.color.a > 0 && !string.IsNullOrEmpty(text.text) && ShownOnScreen(text.gameObject);
		}

		static string OneLine(Text text) {
			return text.text.Replace("\r", "").Replace('\n', ' ');
		}
	}
}
