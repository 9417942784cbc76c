/*
 * Shows one draggable item's sprite on a UI image and renames its GameObject to a shared prefix
 * plus the spawn index it was given.
 */
using Hopscotch.Common;
using Hopscotch.Common.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.Gameplay.CustomBingo
{
    internal class DraggableItem : MonoBehaviour
    {
        [SerializeField] private TargetDragDrop _targetDragDrop;
        [SerializeField] private Image _image;
        /// <summary>
        /// Runs a scene search on every access, because the result is not cached.
        /// </summary>
        GameplayUIManager _gameplayUIManager => FindObjectOfType<GameplayUIManager>();

        #region Public Functions

        internal void Init(Sprite sprite, ushort index)
        {
            _image.sprite = sprite;
            // Each spawned copy gets a distinct name, such as the prefix followed by 3 for the
            // fourth item spawned.
            transform.name = $"{GlobalConstants.DRAGGABLE_ITEM}{index}";
        }

        internal void Reset()
        {

        }
        #endregion
    }
}
