/*
 * Turns drops on a target slot into memory events. Each non-null drop marks the object's
 * TargetDragDrop as dropped, raises onMemoryAddedEvent with its DraggableItem, then advances a
 * static index that wraps to 0 at the manager's collect limit.
 */
using Hopscotch.Common.Utilities;
using UnityEngine;

namespace Hopscotch.Gameplay.MemoryBox
{
    internal class MemoryChestSlot : MonoBehaviour
    {
        [SerializeField] private GameplayManager _gameplayManager;
        [SerializeField] private TargetDropSlot _targetDropSlot;
        [SerializeField] private RectTransform _parent;

        /// <summary>
        /// Static, so it is shared by every chest slot and keeps its value across scene loads until
        /// Reset sets it to 0.
        /// </summary>
        private static ushort _memoryIndex;
        internal static ushort MemoryIndex { get { return _memoryIndex; } }

        internal static OnMemoryAdded onMemoryAddedEvent;
        internal delegate void OnMemoryAdded(DraggableItem draggableItem);

        #region Public Functions
        internal RectTransform GetParent()
        {
            return _parent;
        }

        #endregion

        #region MonoBehavior
        private void OnEnable()
        {
            _targetDropSlot.onDroppedEvent += OnDropped;
        }

        private void OnDisable()
        {
            _targetDropSlot.onDroppedEvent -= OnDropped;
        }
        #endregion

        #region Private Functions
        private void OnDropped(GameObject droppedObj)
        {
            if (droppedObj == null) { return; }
            var target = droppedObj.GetComponent<TargetDragDrop>();
            var draggable = droppedObj.GetComponent<DraggableItem>();

            target.IsDropped = target != null;

            // Raised before the increment, so listeners read the index of the slot being filled.
            onMemoryAddedEvent?.Invoke(draggable);
            _memoryIndex++;
            // With a limit of 6, the index runs 1 to 5 after the first five drops, and the sixth
            // drop reaches 6 and resets it to 0.
            if (_memoryIndex > _gameplayManager.GetMemoryCollectLimit() - 1)
            {
                _memoryIndex = 0;
            }
        }
        #endregion

        internal void Reset()
        {
            _memoryIndex = 0;
        }
    }
}
