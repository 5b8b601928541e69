// Stand-in for Unity's UnityEngine.EventSystems: the drag handler interfaces and pointer data Host.Drag sends.
namespace UnityEngine.EventSystems {
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	public class PointerEventData {
		public Vector2 position { get; set; }
	}
}
