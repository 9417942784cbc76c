/*
 * Slides a layout container from a start marker to an end marker each time the panel opens, then
 * snaps it back on close so the next opening replays the slide. The Android back handler is
 * attached only while the panel is open.
 */
using DG.Tweening;
using Hopscotch.Common;
using Hopscotch.Common.UI;
using UnityEngine;

namespace Hopscotch.UI
{
    internal class DashboardPanel : Panel
    {
        [SerializeField]
        private Transform _layoutContainer;
        [SerializeField]
        private Transform _fromTransform;
        [SerializeField]
        private Transform _toTransform;

        public override void OnPanelOpened()
        {
            // Kill and snap before the base open, so the panel never appears with the container
            // still at its end position from last time.
            Reset();
            base.OnPanelOpened();
            Init();
            GameManager.onAndroidBackClickedEvent += OnAndroidBack;
        }

        public override void OnAndroidBack()
        {
            if (!IsEqual(PanelManager.currentPanel) ||
                !AllowBackButton())
                return;

            OnBackClicked();
        }

        public override void OnPanelClosed()
        {
            base.OnPanelClosed();
            Reset();
            GameManager.onAndroidBackClickedEvent -= OnAndroidBack;
        }

        private void Init()
        {
            _layoutContainer.DOMove(_toTransform.position, 0.3f).SetEase(Ease.InOutSine);
        }

        public override void OnBackClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.RemovePanel(this);
        }

        private void Reset()
        {
            _layoutContainer.DOKill();
            // A zero duration with snapping on puts the container at the start marker at once.
            _layoutContainer.DOMove(_fromTransform.position, 0f, true);
        }
    }
}
