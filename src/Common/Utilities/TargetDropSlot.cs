/*
 * Takes drops of TargetDragDrop elements, passes the dragged object to onDroppedEvent subscribers,
 * and then resets that element.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hopscotch.Common.Utilities
{
    [RequireComponent(typeof(Image))]
    internal class TargetDropSlot : MonoBehaviour, IDropHandler
    {
        private RectTransform _droppedObj;

        internal RectTransform GetDroppedObject()
        {
            return _droppedObj;
        }
        internal delegate void OnDropped(GameObject obj);

        internal event OnDropped onDroppedEvent;
        public void OnDrop(PointerEventData eventData)
        {
            if (eventData == null || eventData.pointerDrag == null) return;
            TargetDragDrop dragDrop = eventData.pointerDrag.GetComponent<TargetDragDrop>();
            if (dragDrop == null) return;
            // Subscribers run before Reset, so they see the element where it was released; Reset
            // then clears its IsDropped flag.
            onDroppedEvent?.Invoke(dragDrop.gameObject);
            dragDrop.Reset();
        }
    }
}
