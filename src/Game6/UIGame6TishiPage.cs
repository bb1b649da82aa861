/*
 * A message box that shows a title and content and lays out its buttons by box type. It reports
 * the player's choice through a stored callback. OpenMessageBox and ShowMessageBox take the same
 * steps: store the callback, set the texts and show or hide buttons. Button listeners are added in
 * OnEnable and removed in OnDisable. The OK, single OK and cancel handlers report a result to the
 * callback, while the close handler only hides the window. OnDestroy clears the references after
 * calling the base cleanup.
 */
namespace Game6
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame6TishiPage : UIGame6DialogBase
    {
        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Button mOkButton;

        [SerializeField]
        public Button mSingleOkButton;

        [SerializeField]
        private Button mCancelButton;

        [SerializeField]
        private Text mTitleText;

        [SerializeField]
        private Text mContentText;

        /// <summary>
        /// Replaced on each OpenMessageBox or ShowMessageBox call. When it is null, the OK and
        /// cancel buttons only play the click sound.
        /// </summary>
        public MessageBoxDelegate mCallback;

        private void OnDestroy()
        {
            base.OnDestroy();
            mCloseButton = null;
            mOkButton = null;
            mSingleOkButton = null;
            mCancelButton = null;
            mTitleText = null;
            mContentText = null;
            mCallback = null;
        }

        private void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Pairs with OnDisable, so each button has one listener each time the window is enabled.
        /// Without the removal, re-enabling would add a second listener and a click would run its
        /// handler twice.
        /// </summary>
        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleCloseEvent));
            mOkButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleOkEvent));
            mSingleOkButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleSingleOkEvent));
            mCancelButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleCancelEvent));
        }

        /// <summary>
        /// OK shows only the single OK button. OK_CANCEL shows OK and cancel. OK_NO_CLOSE shows the
        /// single OK button and also hides close. Any other type leaves the buttons as they were.
        /// </summary>
        public void OpenMessageBox(MessageBoxType type, string title, string content, MessageBoxDelegate callback)
        {
            mCallback = callback;
            mTitleText.text = title;
            mContentText.text = content;
            if (type == MessageBoxType.enMessageBoxType_OK)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_CANCEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            // These new delegates compare equal to the ones added in OnEnable, so the matching
            // listeners are removed.
            mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleCloseEvent));
            mOkButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleOkEvent));
            mSingleOkButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleSingleOkEvent));
            mCancelButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleCancelEvent));
        }

        /// <summary>
        /// Reports OK without hiding the window. Closing after a choice is left to whatever the
        /// callback does.
        /// </summary>
        private void HandleOkEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            if (mCallback != null)
            {
                mCallback(MessageBoxResult.enMessageBoxResult_OK);
            }
        }

        /// <summary>
        /// Hides the window without calling the callback, so the caller receives no result for a
        /// close.
        /// </summary>
        private void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            UIBase.HideWindow(UIGame6Config.S_GAME6_TISHIPAGE);
        }

        /// <summary>
        /// Reports the same OK result as the two-button OK, so the callback cannot tell which
        /// layout was used.
        /// </summary>
        private void HandleSingleOkEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            if (mCallback != null)
            {
                mCallback(MessageBoxResult.enMessageBoxResult_OK);
            }
        }

        /// <summary>
        /// Reports cancel without hiding the window.
        /// </summary>
        private void HandleCancelEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            if (mCallback != null)
            {
                mCallback(MessageBoxResult.enMessageBoxResult_CANCEL);
            }
        }

        /// <summary>
        /// Same steps and button rules as OpenMessageBox.
        /// </summary>
        public void ShowMessageBox(MessageBoxType type, string title, string content, MessageBoxDelegate callback)
        {
            mCallback = callback;
            mTitleText.text = title;
            mContentText.text = content;
            if (type == MessageBoxType.enMessageBoxType_OK)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_CANCEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }
    }
}
