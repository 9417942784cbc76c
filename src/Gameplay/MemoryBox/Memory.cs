/*
 * Holds one memory's sprite and index and shows them on a UI image. UpdateData names the object,
 * shows the sprite and fades it to half opacity, while Reset empties the memory and sets the image
 * fully transparent at once.
 */
using DG.Tweening;
using Hopscotch.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.Gameplay.MemoryBox
{
    internal class Memory : MonoBehaviour
    {
        [SerializeField] private ushort _index;
        [SerializeField] private Image _image;
        [SerializeField] private Sprite _sprite;

        #region Public Functions

        internal Sprite GetSprite() { return _sprite; }
        /// <summary>
        /// Only stores the sprite. The image changes when UpdateData runs.
        /// </summary>
        internal void SetSprite(Sprite sprite) { _sprite = sprite; }
        internal void UpdateData(Sprite sprite, ushort index)
        {
            _index = index;
            _sprite = sprite;

            transform.name = $"{GlobalConstants.MEMORY}{_index}";
            _image.sprite = _sprite;
            _image.DOKill();
            _image.DOFade(0.5f, 0.5f);

        }

        internal void Reset()
        {
            _index = 0;
            _image.sprite = null;
            _image.DOKill();
            _image.DOFade(0f, 0f);
            _sprite = null;
        }

        #endregion

    }
}
