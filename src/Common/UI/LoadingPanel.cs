/*
 * A loading screen whose progress bar callers set through UpdateSliderValue; back inputs are
 * ignored while it shows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.Common.UI
{
    internal class LoadingPanel : Panel
    {
        [SerializeField] private Slider _loadingBarSlider;
        [SerializeField] private Image _logoImg;

        public override void OnAndroidBack()
        {
        }

        public override void OnBackClicked()
        {
        }

        public override void OnPanelOpened()
        {
            base.OnPanelOpened();            
        }
        
        internal void UpdateSliderValue(float val)
        {
            // Slider clamps the value to its own min and max range.
            _loadingBarSlider.value = val;
        }
    }
}
