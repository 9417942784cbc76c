/*
 * Picture item for the memory game that holds a sprite, shows it in its Image and takes a name
 * from its index, so index 3 gives "DraggableItem3".
 */
using Hopscotch.Common;
using Hopscotch.Common.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.Gameplay.MemoryBox
{
    internal class DraggableItem : MonoBehaviour
    {
        [SerializeField]
        private TargetDragDrop _targetDragDrop;
        [SerializeField]
        private Image _image;

        [SerializeField]
        private Sprite _sprite;

        internal Sprite GetSprite()
        {
            return _sprite;
        }

        internal void Init(Sprite sprite, ushort index)
        {
            // The sprite is stored so GetSprite returns the same one that is shown.
            _sprite = sprite;
            _image.sprite = sprite;
            transform.name = GlobalConstants.DRAGGABLE_ITEM + index;
        }

        internal void Reset()
        {

        }
    }

}
