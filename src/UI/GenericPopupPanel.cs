/*
 * Reusable popup that shows a title, a message and either one button or a pair of buttons, each
 * running a caller-supplied action and then removing the popup. Callers fill it through one of the
 * SetUI methods and then add it to the panel manager, and opening scales the layout in from zero.
 * Init attaches the button listeners once, and closing clears them along with the stored actions,
 * so the popup must be configured again each time it is shown.
 */
using System;
using System.Collections;
using Hopscotch.Common;
using Hopscotch.Common.UI;
using Hopscotch.Common.Utilities;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.UI
{
    internal class GenericPopupPanel : Panel
    {
        [SerializeField]
        private TextMeshProUGUI _title, _messge, _buttonText, _okayButtonText, _cancelButtonText;
        [SerializeField]
        private Button _backBtn, _okayButton, _cancleButton, _closeButton;
        [SerializeField]
        private Image _loading;
        [SerializeField]
        private GameObject _twoButtonPlaceHolder, _layoutObject;

        /// <summary>
        /// Set by the SetUI methods and read only inside the button listeners, so each action runs
        /// when its button is clicked, not when the popup is set up.
        /// </summary>
        private Action _backButtonAction, _okayButtonAction, _cancelButtonAction;
        /// <summary>
        /// Guards Init so listeners are attached once per opening; it is reset on close so the next
        /// configuration adds them again after they were removed.
        /// </summary>
        private bool _isInitialized;

        public override void OnPanelOpened()
        {
            base.OnPanelOpened();

            if (_layoutObject == null)
            {
                Debug.LogError("Layout object is null");
                return;
            }

            _layoutObject.transform.localScale = Vector3.zero;

            StartCoroutine(WaitForFrame());
        }
        private IEnumerator WaitForFrame()
        {
            // The grow animation starts only after the current frame has finished rendering;
            // DOKill first stops any scale tween still running so the two don't fight.
            yield return new WaitForEndOfFrame();
            _layoutObject.transform?.DOKill();
            _layoutObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InOutSine);
        }

        public override void OnPanelClosed()
        {
            base.OnPanelClosed();

            StopAllCoroutines();
            _backBtn?.onClick.RemoveAllListeners();
            _backButtonAction = null;
            _okayButton?.onClick.RemoveAllListeners();
            _okayButtonAction = null;
            _cancleButton?.onClick.RemoveAllListeners();
            _cancelButtonAction = null;
            _closeButton?.onClick.RemoveAllListeners();

            _isInitialized = false;
        }

        internal void SetUIOneButtonPopup(string title, string message, Action onButtonClicked = null, string buttonText = null, bool isBackButtonRequired = true, bool isCloseButtonRequired = true)
        {
            if (!_isInitialized)
                Init();

            _backButtonAction = onButtonClicked;
            _title.text = title.ToUpper();
            _messge.text = message;
            _buttonText.text = !string.IsNullOrEmpty(buttonText) ? buttonText : "OKAY";
            // ToggleButtonPlaceHolder hides the loading spinner first, so the next line decides
            // its final state: without a back button the spinner shows, giving a waiting popup
            // that only the close button, if enabled, can dismiss.
            ToggleButtonPlaceHolder(true);
            _loading.gameObject.SetActive(!isBackButtonRequired);
            _backBtn.gameObject.SetActive(isBackButtonRequired);
            _closeButton.gameObject.SetActive(isCloseButtonRequired);
        }

        internal void SetUIOneBtnPopupServerResponse(string title, string message, Action onButtonClicked = null, string buttonText = null, bool isBackButtonRequired = true, bool isCloseButtonRequired = true)
        {
            if (!_isInitialized)
                Init();

            _backButtonAction = onButtonClicked;
            _title.text = title.ToUpper();
            _messge.text = message;
            _buttonText.text = !string.IsNullOrEmpty(buttonText) ? buttonText : Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.OKAY);
            ToggleButtonPlaceHolder(true);
            _loading.gameObject?.SetActive(!isBackButtonRequired);
            _backBtn.gameObject?.SetActive(isBackButtonRequired);
            _closeButton.gameObject?.SetActive(isCloseButtonRequired);
        }

        internal void SetUITwoButtonPopup(string title, string message, Action buttonOneAction, Action buttonTwoAction, string buttonOneText = null, string buttonTwoText = null)
        {
            if (!_isInitialized)
                Init();

            _title.text = title.ToUpper();
            _messge.text = message;
            _okayButtonText.text = !string.IsNullOrEmpty(buttonOneText) ? buttonOneText : Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.OKAY);
            _cancelButtonText.text = !string.IsNullOrEmpty(buttonTwoText) ? buttonTwoText : Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.CANCEL);
            _okayButtonAction = buttonOneAction;
            _cancelButtonAction = buttonTwoAction;
            _closeButton.gameObject?.SetActive(true);
            // Passing false hides the single back button and shows the two-button holder.
            ToggleButtonPlaceHolder(false);
        }

        public void Init()
        {
            _isInitialized = true;
            // Every button plays the sound, runs its stored action if there is one, then removes
            // the popup, so no action can keep the popup open.
            _okayButton.onClick.AddListener(() => { PlayMenuNavigationSound(); _okayButtonAction?.Invoke(); RemoveThisPage(); });
            _cancleButton.onClick.AddListener(() => { PlayMenuNavigationSound(); _cancelButtonAction?.Invoke(); RemoveThisPage(); });
            _backBtn.onClick.AddListener(() => { PlayMenuNavigationSound(); _backButtonAction?.Invoke(); RemoveThisPage(); });
            _closeButton.onClick.AddListener(() => { PlayMenuNavigationSound(); RemoveThisPage(); });
        }

        private void ToggleButtonPlaceHolder(bool isOn)
        {
            _loading.gameObject?.SetActive(false);
            _backBtn.gameObject?.SetActive(isOn);
            _twoButtonPlaceHolder?.SetActive(!isOn);
        }

        public void RemoveThisPage()
        {
            PanelManager.RemovePanel(this);
        }

        private void Update()
        {
            // Turns the spinner at -180 degrees per second around Z while it is visible; at 60
            // frames per second each frame turns it by 3 degrees.
            if (_loading.gameObject.activeSelf)
                _loading.transform.Rotate(0f, 0f, Time.deltaTime * -180.0f);
        }

        public override void OnAndroidBack()
        {
        }

        public override void OnBackClicked()
        {
        }
    }
}
