/*
 * Settings screen where three sliders act as on/off switches: the sound and music states are read
 * from and written to the audio manager, and the notification state is kept in PlayerPrefs under
 * NotificationKey. Opening copies the stored states onto the sliders, and each slider change
 * updates its label and writes the state back.
 */
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using Hopscotch.Common.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.UI
{
    internal class SettingsPanel : Panel
    {
        [SerializeField]
        private Slider _soundSlider, _musicSlider, _notificationSlider;

        [SerializeField]
        private Button _backButton, _closeButton;

        [SerializeField]
        private TextMeshProUGUI _soundText, _musicText, _notificationText;

        private AudioManager _audioManager => ManagerFactory.Get<AudioManager>();

        private void SetSoundSliderState(int state) => _soundSlider.value = state;
        private void SetMusicSliderState(int state) => _musicSlider.value = state;
        private void SetNotificationSliderState(int state) => _notificationSlider.value = state;

        public override void OnPanelOpened()
        {
            SetSliderValues();
            base.OnPanelOpened();
            GameManager.onAndroidBackClickedEvent += OnAndroidBack;
        }

        public override void OnAndroidBack()
        {
            if (!IsEqual(PanelManager.currentPanel) || !AllowBackButton())
                return;

            OnBackClicked();
        }

        public override void OnPanelClosed()
        {
            Reset();
            base.OnPanelClosed();
            GameManager.onAndroidBackClickedEvent -= OnAndroidBack;
        }

        /// <summary>
        /// A slider at 1 makes isOff false in the handlers and so gives the label "ON"; a slider at
        /// 0 gives "OFF".
        /// </summary>
        private string GetStateText(bool isOff) => isOff == false ? "ON" : "OFF";

        private void SetSliderValues()
        {
            SetSoundSliderState(_audioManager.GetSound ? 1 : 0);
            SetMusicSliderState(_audioManager.GetMusic ? 1 : 0);
            // PlayerPrefs.GetInt returns 0 when the key was never saved, so notifications start
            // off.
            SetNotificationSliderState(PlayerPrefs.GetInt(GlobalConstants.NOTIFICATION_KEY));

            // Running the handlers brings the labels in line with the new values; they also write
            // the same states back.
            OnSoundSliderChanged();
            OnMusicSliderChanged();
            OnNotificationSliderChanged();
        }

        public void OnSoundSliderChanged()
        {
            bool isOff = _soundSlider.value == 0f;
            _soundText.text = GetStateText(isOff);
            // Slider 1 turns sound on and slider 0 turns it off.
            _audioManager.SetSound(!isOff);
        }

        public void OnMusicSliderChanged()
        {
            bool isOff = _musicSlider.value == 0f;
            _musicText.text = GetStateText(isOff);
            _audioManager.SetMusic(!isOff);
        }

        public void OnNotificationSliderChanged()
        {
            bool isOff = _notificationSlider.value == 0f;
            _notificationText.text = GetStateText(isOff);
            PlayerPrefs.SetInt(GlobalConstants.NOTIFICATION_KEY, (int)_notificationSlider.value);
        }

        public override void OnBackClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.RemovePanel(this);
        }

        private void Reset()
        {

        }
    }
}
