/*
 * Holds a card value between 1 and 13 that the minus and plus buttons step through with
 * wrap-around, and shows it in the text. OpenEidtFULPage seeds the value from the caller. OK calls
 * UIBase.SetVisible for the waiting window and then sends the value through
 * UIGame6Root.CountFullValue. Close hides the page by its window key. Listeners are added in Start
 * and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// Picks the FUL card (1..13, the arrows wrap around) and sends it; the server's set-full
    /// reply closes the page.
    /// </summary>
    public class UIGame6EditFULPage : MonoBehaviour
    {
        const int MAX_VALUE = 13;

        [SerializeField]
        Text mValueText;
        [SerializeField]
        Button mMinusButton;
        [SerializeField]
        Button mPlusButton;
        [SerializeField]
        Button mOkButton;
        [SerializeField]
        Button mCloseButton;

        int mValue = 1;

        void Start()
        {
            mMinusButton.onClick.AddListener(OnMinusClick);
            mPlusButton.onClick.AddListener(OnPlusClick);
            mOkButton.onClick.AddListener(OnOkClick);
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        void OnDestroy()
        {
            mMinusButton.onClick.RemoveListener(OnMinusClick);
            mPlusButton.onClick.RemoveListener(OnPlusClick);
            mOkButton.onClick.RemoveListener(OnOkClick);
            mCloseButton.onClick.RemoveListener(OnCloseClick);
        }

        /// <summary>
        /// The value is taken without a range check; the arrows wrap only at exactly 1 and 13.
        /// </summary>
        public void OpenEidtFULPage(int value)
        {
            SetValue(value);
        }

        void SetValue(int value)
        {
            mValue = value;
            mValueText.text = value.ToString();
        }

        void OnMinusClick()
        {
            PlayClick();
            // From 1 the minus arrow jumps to 13; otherwise it steps down one, so 5 becomes 4.
            SetValue(mValue == 1 ? MAX_VALUE : mValue - 1);
        }

        void OnPlusClick()
        {
            PlayClick();
            // From 13 the plus arrow goes back to 1; otherwise it steps up, so 12 becomes 13.
            SetValue(mValue == MAX_VALUE ? 1 : mValue + 1);
        }

        void OnOkClick()
        {
            PlayClick();
            UIBase.SetVisible(UIBase.UI_SHOW_WAITING, false);
            // Sends the shown value; this handler does not close the page.
            UIGame6Root.GetInstance().CountFullValue(mValue);
        }

        void OnCloseClick()
        {
            PlayClick();
            UIBase.HideWindow(UIGame6Config.S_GAME6_EDITFULPAGE);
        }

        void PlayClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
        }
    }
}
