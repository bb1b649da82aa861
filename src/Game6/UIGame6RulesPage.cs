/*
 * Shows one of three rule pages at a time and lets the player step between them with left and
 * right buttons, or close the window. Start adds a listener to each button and OnDestroy removes
 * the same ones. Every page switch goes through SetPgAct, which plays a click sound and then sets
 * each page's visibility. Close plays the same sound and hides the window through UIBase.
 */
namespace Game6
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame6RulesPage : MonoBehaviour
    {
        [SerializeField]
        private Button mPage1RightBtn;

        [SerializeField]
        private Button mPage2LeftBtn;

        [SerializeField]
        private Button mPage2RightBtn;

        [SerializeField]
        private Button mPage3LeftBtn;

        [SerializeField]
        private Button mCloseButton;

        /// <summary>
        /// Page root objects whose active state SetPgAct sets from its first three flags.
        /// </summary>
        [SerializeField]
        private GameObject mPg1;

        [SerializeField]
        private GameObject mPg2;

        [SerializeField]
        private GameObject mPg3;

        private void P1ToP2()
        {
            SetPgAct(false, true, false, false);
        }

        private void P2ToP3()
        {
            SetPgAct(false, false, true, false);
        }

        private void OnDestroy()
        {
            // A new delegate for the same method on the same instance compares equal to the one
            // added in Start, so this removes that listener.
            mPage1RightBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(P1ToP2));
            mPage2LeftBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(P2ToP1));
            mPage2RightBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(P2ToP3));
            mPage3LeftBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(P3ToP2));
            mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(Close));
        }

        private void P3ToP2()
        {
            SetPgAct(false, true, false, false);
        }

        private void P4ToP3()
        {
            SetPgAct(false, false, true, false);
        }

        private void Start()
        {
            // Listeners added here are removed in OnDestroy.
            mPage1RightBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(P1ToP2));
            mPage2LeftBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(P2ToP1));
            mPage2RightBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(P2ToP3));
            mPage3LeftBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(P3ToP2));
            mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(Close));
        }

        /// <summary>
        /// Plays the click sound first, then sets each page from its flag. Passing true for one
        /// page shows it and hides the others: (false, true, false, false) leaves only page 2
        /// visible.
        /// </summary>
        private void SetPgAct(bool page1, bool page2, bool page3, bool page4)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            mPg1.SetActive(page1);
            mPg2.SetActive(page2);
            mPg3.SetActive(page3);
        }

        private void P3ToP4()
        {
            SetPgAct(false, false, false, true);
        }

        private void P2ToP1()
        {
            SetPgAct(true, false, false, false);
        }

        private void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            // Hides the window by its config key rather than deactivating this object directly.
            UIBase.HideWindow(UIGame6Config.S_GAME6_RULERPAGE);
        }
    }
}
