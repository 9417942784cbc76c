using UnityEngine;

namespace Hopscotch.Common.Utilities
{
    public class SafeAreaHandler : MonoBehaviour
    {
        #region Private Data
        private Rect _lastSafeArea = new Rect(0, 0, 0, 0);
        #endregion

        #region External Members
        private RectTransform _panel => GetComponent<RectTransform>();
        #endregion

        #region Monobehaviour Methods
        private void Awake()
        {
            Refresh();
        }

        private void Update()
        {
            Refresh();
        }
        #endregion

        #region Internal Methods
        private void Refresh()
        {
            Rect safeArea = GetSafeArea();

            if (safeArea != _lastSafeArea)
            {
                ApplySafeArea(safeArea);
            }
        }

        /// <summary>
        /// Returns Safe Area Screen As Rect
        /// </summary>
        Rect GetSafeArea()
        {
            return Screen.safeArea;
        }

        /// <summary>
        /// Applies safe area to A Rect for UI Panels positioning
        /// </summary>
        /// <param name="r"></param>
        private void ApplySafeArea(Rect r)
        {
            _lastSafeArea = r;
            // Convert safe area rectangle from absolute pixels to normalised anchor coordinates
            Vector2 anchorMin = r.position;
            Vector2 anchorMax = r.position + r.size;
            anchorMin.x /= Screen.width;
            anchorMin.y /= Screen.height;
            anchorMax.x /= Screen.width;
            anchorMax.y /= Screen.height;
            _panel.anchorMin = anchorMin;
            _panel.anchorMax = anchorMax;
        }
        #endregion
    }
}
