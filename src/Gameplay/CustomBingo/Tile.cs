/*
 * Models one cell of the custom bingo board. It accepts a dropped image, records its content type
 * and matrix index, and detects a double tap to mark itself. Init resets the tile, finds the
 * GameplayManager and names the GameObject from its matrix index. While enabled it listens to its
 * TargetDropSlot. A drop switches the tile to the sprite type, copies the dropped image's sprite
 * and moves the dragged object onto the tile. A double tap shows the marker image and calls
 * GameplayManager.CanStrikeOff, and GetActiveState reports whether that marker is shown.
 */
using Hopscotch.Common;
using Hopscotch.Common.Enums.CustomBingo;
using Hopscotch.Common.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hopscotch.Gameplay.CustomBingo
{
    internal class Tile : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] private GameplayManager _gameplayManager;
        [SerializeField] private ushort          _tileIndex;
        [SerializeField] private string          _matrixIndex;
        [SerializeField] private TileType        _tileType;
        [SerializeField] private Sprite          _sprite;
        [SerializeField] private string          _text;
        [SerializeField] private TMP_InputField  _inputField;
        [SerializeField] private Image           _image;
        [SerializeField] private Image           _onDoubleClickImage;
        [SerializeField] private TargetDropSlot  _targetDropSlot;

        /// <summary>
        /// Press count, kept as a float and reset after a double tap or when it goes stale.
        /// </summary>
        private float _clicked;
        private float _clicktime;
        /// <summary>
        /// A second press less than 0.5 seconds after the first counts as a double tap.
        /// </summary>
        private float _clickdelay = 0.5f;

        #region Mono Methods

        private void OnEnable()
        {
            _targetDropSlot.onDroppedEvent += OnDropped;
        }
        
        private void OnDisable()
        {
            _targetDropSlot.onDroppedEvent -= OnDropped;
        }
        #endregion

        #region Interface Methods
        internal string GetMatrixIndex()
        {
            return _matrixIndex;
        }

        internal TileType GetTileType()
        {
            return _tileType;
        }
        #endregion

        internal bool GetActiveState()
        {
            return _onDoubleClickImage.gameObject.activeSelf;
        }

        internal void Init(ushort index, string matrixIndex)
        {
            Reset();
            
            // Found by a scene search on every Init rather than through ManagerFactory.
            _gameplayManager = FindObjectOfType<GameplayManager>();
            _matrixIndex = matrixIndex;

            _tileIndex = index;
            // Example: a matrix index of "23" names the GameObject "Tile23".
            transform.name = GlobalConstants.TILE + _matrixIndex;
            
            _tileType = TileType.None;
        }

        private void OnDropped(GameObject droppedObj)
        {
            if (droppedObj == null)
                return;

            _tileType = TileType.Sprite;
            // Throws if the dropped object has no Image component.
            _sprite = droppedObj.GetComponent<Image>().sprite;
            _image.sprite = _sprite;

            var targetDragdrop = droppedObj.GetComponent<TargetDragDrop>();
            var rectTransform = droppedObj.GetComponent<RectTransform>();
            
            targetDragdrop.IsDropped = targetDragdrop != null;

            // Copies the tile's anchored position onto the dropped object so it sits over the
            // tile.
            rectTransform.anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
        }

        internal void Reset()
        {
            _tileIndex = 0;
            transform.name = GlobalConstants.TILE;
            _tileType = TileType.None;
            _text = string.Empty;
            _sprite = null;

            _image.sprite = _sprite;
            _inputField.text = _text;
            _onDoubleClickImage.gameObject.SetActive(false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Empty tiles ignore presses, so a tile can only be marked after something has been
            // dropped on it.
            if (_tileType == TileType.None) return;

            _clicked++;
            // Only the first press starts the timer.
            if (_clicked == 1f) _clicktime = Time.time;

            // Example: presses at 2.0s and 2.3s give 0.3 < 0.5, so the marker shows and the count
            // resets, and later double taps call CanStrikeOff again. A slow second press, say 0.7s
            // after the first, neither marks nor resets; the next press pushes the count past 2
            // and resets it to zero.
            if (_clicked > 1f && Time.time - _clicktime < _clickdelay)
            {
                _clicked = 0f;
                _clicktime = 0f;

                //Double Click Actions
                _onDoubleClickImage.gameObject.SetActive(true);
                
                _gameplayManager.CanStrikeOff();
            }
            else if(_clicked > 2f || Time.time - _clicktime > 1f)
                _clicked = 0;
        }
    }
}
