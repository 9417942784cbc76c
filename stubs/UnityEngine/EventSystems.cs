/*
 * Stand-in for UnityEngine.EventSystems: the pointer, drag and drop handler interfaces and the
 * event data that names the dragged object. The host sends the events.
 */
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
