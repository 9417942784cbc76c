/*
 * Lets a UI element be dragged with the pointer and sends it back to where it started unless it
 * has been marked as dropped. Init records the start position and parent, OnDrag turns dragging
 * on, and Update then moves the target to the mouse each frame. OnEndDrag puts the element back
 * under its parent and hides the target. It calls Reset unless IsDropped is set, and
 * TargetDropSlot also calls Reset after a drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hopscotch.Common.Utilities
{
    [RequireComponent(typeof(Image))]
    internal class TargetDragDrop : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private bool _canDrag = true;
        [SerializeField] private RectTransform _target;
        [SerializeField] private Image _image;
        [SerializeField] private RectTransform _parent;
        /// <summary>
        /// When this is true at drag end, the target stays hidden instead of going back to its
        /// start; Reset clears the flag.
        /// </summary>
        [SerializeField] internal bool IsDropped;
        internal Image GetImage()
        {
            return _image;
        }

        private Vector2 _originalRectPosition;
        private bool _dragging;
        
        void Start()
        {
            Init();
        }

        private void Init()
        {
            // If dragging is off at Start, nothing is recorded and the serialized _parent stays in
            // use.
            if (!_canDrag) return;
            // The world position is captured once here, and Reset moves back to it.
            _originalRectPosition = _target.position;
            _parent = _target.parent.GetComponent<RectTransform>();
        }

        internal void SetCanDrag(bool activate)
        {
            _canDrag = activate;
        }

        void Update()
        {
            if (_dragging && _canDrag)
            {
                // Follows the mouse directly rather than the drag event's position, so the element
                // moves once per rendered frame.
                _target.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }
        public void OnDrag(PointerEventData eventData)
        {
            _dragging = true;
            // Turning off raycasts lets the pointer reach the slot underneath, so that slot's
            // OnDrop can fire.
            _image.raycastTarget = false;
            eventData.pointerDrag.transform.parent = _parent.parent.parent;
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            _dragging = false;
            _image.raycastTarget = true;
            eventData.pointerDrag.transform.parent = _parent;
            // The target is hidden even after a drop; only Reset shows it again.
            _target.gameObject.SetActive(false);
            if (!IsDropped)
            {
                Reset();
            }
        }

        internal void Reset()
        {
            transform.position = _originalRectPosition;
            transform.parent = _parent;
            _dragging = false;
            IsDropped = false;
            _target.gameObject.SetActive(true);
            _image.raycastTarget = true;
        }
    }
}
