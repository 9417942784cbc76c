/*
 * A panel that spins a loader icon while shown and ignores both back inputs.
 */
using UnityEngine;

namespace Hopscotch.Common.UI
{
    internal class LoadingIconPanel : Panel
    {
        [SerializeField] private Transform _loaderTransform;
        
        public override void OnPanelOpened()
        {
            base.OnPanelOpened();            
        }

        private void Update()
        {
            // Rotates by -180 degrees per second around z, which is one full turn every two
            // seconds at any frame rate.
            _loaderTransform.Rotate(0,0,Time.deltaTime * -180f);
        }

        public override void OnPanelClosed()
        {
            base.OnPanelClosed();
        }

        public override void OnAndroidBack()
        {
        }

        public override void OnBackClicked()
        {
        }
    }
}
