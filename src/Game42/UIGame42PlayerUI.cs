/*
 * Drives the head of one seat in Unity UI. The head and no-seat buttons pass their clicks to two
 * public Action hooks set by outside code, and each Update or Show setter fills or toggles one
 * serialized widget. UpdateUserInfo(false) hides the seated widgets and most of the seat's marks
 * at once, but passing true does not show those marks again. The last icon is cached so
 * UpdateAllIcon can put it back. A chip flight sits between PreFlychipsScale and EndFlychipsScale:
 * the first shows the fly chips and enlarges the money text, and the second hides the chips and
 * sets the scale back to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The head of a seat in one layout: icon, name, money, marks, timer and the chips it flies.
    /// </summary>
    public class UIGame42PlayerUI : MonoBehaviour
    {
        /// <summary>
        /// Factor the money text is scaled by while a gain or a chip flight stands out.
        /// </summary>
        private const Single CountScale = 1.2f;
        /// <summary>
        /// Extra width in UI units that RefreshLayout adds to the money text's preferred width.
        /// </summary>
        private const Single MoneyBgPadding = 20f;

        [SerializeField]
        private Button m_HeadBtn;
        [SerializeField]
        private Image m_HeadIcon;
        [SerializeField]
        private Text m_Name;
        [SerializeField]
        private Text m_Money;
        [SerializeField]
        private RectTransform m_MoneyBg;
        [SerializeField]
        private Image m_Banker;
        [SerializeField]
        private GameObject m_Robot;
        [SerializeField]
        private GameObject m_MyRobot;
        [SerializeField]
        private GameObject m_MySeat;
        [SerializeField]
        private GameObject m_Timer;
        [SerializeField]
        private Image m_TimerFill;
        [SerializeField]
        private Text m_TimerText;
        [SerializeField]
        private GameObject m_Lack;
        [SerializeField]
        private GameObject m_StandFlag;
        [SerializeField]
        private GameObject m_LobbyFlag;
        [SerializeField]
        private GameObject m_Ready;
        [SerializeField]
        private Text m_JettonChange;
        [SerializeField]
        private Transform m_FlyParent;
        [SerializeField]
        private Image[] m_FlyChips;
        [SerializeField]
        private Button m_NoSeatBtn;

        /// <summary>
        /// Stays null until outside code sets it, and a click with no handler set does nothing.
        /// </summary>
        public Action onHeadBtnClick;
        public Action onNoSeatBtnClick;

        /// <summary>
        /// Cache of the last icon passed to UpdateIcon, so UpdateAllIcon can restore it after
        /// something else changed the head image. It starts as a null sprite with a white colour.
        /// </summary>
        private Sprite mIconSprite;
        private Color mIconColor = Color.white;

        private void Awake()
        {
            // The lambdas read the fields when the click happens, so handlers assigned after Awake
            // still receive clicks.
            m_HeadBtn.onClick.AddListener(() =>
            {
                if (onHeadBtnClick != null) onHeadBtnClick();
            });
            m_NoSeatBtn.onClick.AddListener(() =>
            {
                if (onNoSeatBtnClick != null) onNoSeatBtnClick();
            });
        }

        public void SetReady(Int32 value)
        {
            // Any non-zero value shows the ready mark, and only 0 hides it.
            m_Ready.SetActive(value != 0);
        }

        public void UpdateBanker(Boolean value)
        {
            m_Banker.gameObject.SetActive(value);
        }

        public void UpdateBankerColor(Color color)
        {
            m_Banker.color = color;
        }

        /// <summary>
        /// Puts the last head icon and its colour back on the head image.
        /// </summary>
        public void UpdateAllIcon()
        {
            m_HeadIcon.sprite = mIconSprite;
            m_HeadIcon.color = mIconColor;
        }

        /// <summary>
        /// Ends a chip flight: the chips are hidden and the money is back to its size.
        /// </summary>
        public void EndFlychipsScale()
        {
            for (Int32 i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }
            m_Money.transform.localScale = Vector3.one;
        }

        public void PreFlychipsScale()
        {
            for (Int32 i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(true);
            }
            // This scale stays until EndFlychipsScale resets it to 1, so the two calls must come
            // in pairs.
            m_Money.transform.localScale = Vector3.one * CountScale;
        }

        public Image[] GetFlyChipsImages()
        {
            // Callers get this component's own array, so any change they make to its images shows
            // on this seat.
            return m_FlyChips;
        }

        public Transform GetParentPosition()
        {
            return m_FlyParent;
        }

        public void UpdateUserInfo(Boolean seated)
        {
            m_HeadBtn.gameObject.SetActive(seated);
            m_Name.gameObject.SetActive(seated);
            m_Money.gameObject.SetActive(seated);
            m_NoSeatBtn.gameObject.SetActive(!seated);
            // In the unseated state these marks are hidden too, and seating again does not show
            // them, so callers must set each one back. The two robot marks are left as they were.
            if (!seated)
            {
                m_MoneyBg.gameObject.SetActive(false);
                m_JettonChange.gameObject.SetActive(false);
                m_MySeat.SetActive(false);
                m_Banker.gameObject.SetActive(false);
                m_Timer.SetActive(false);
                m_Lack.SetActive(false);
                m_StandFlag.SetActive(false);
                m_LobbyFlag.SetActive(false);
                m_Ready.SetActive(false);
            }
        }

        /// <summary>
        /// isAdd: the money grew, and it stands out until the count scale ends.
        /// </summary>
        public void UpdateUserJetton(Int64 finalJetton, Boolean isAdd)
        {
            m_Money.text = finalJetton.ToString();
            if (isAdd)
            {
                // A loss keeps whatever scale the text already has, and the scale returns to 1
                // only through EndFlychipsScale.
                m_Money.transform.localScale = Vector3.one * CountScale;
            }
        }

        public void UpdateStandFlag(Boolean value)
        {
            m_StandFlag.SetActive(value);
        }

        public void UpdateLobbyFlag(Boolean value)
        {
            m_LobbyFlag.SetActive(value);
        }

        public void UpdateLack(Boolean value)
        {
            m_Lack.SetActive(value);
        }

        public void UpdateRobot(Boolean isRobot, Boolean isMySeat)
        {
            // At most one robot mark is shown. For example, isRobot true with isMySeat true shows
            // only m_MyRobot, and isRobot false hides both.
            m_Robot.SetActive(isRobot && !isMySeat);
            m_MyRobot.SetActive(isRobot && isMySeat);
        }

        public void UpdateTimer(Boolean value)
        {
            m_Timer.SetActive(value);
        }

        public void UpdateTimer(Single seconds, Single totalSeconds)
        {
            // The fill is the fraction of time left, so 4.5 of 10 seconds gives 0.45. A total of
            // zero or less gives an empty fill instead of a division by zero.
            m_TimerFill.fillAmount = totalSeconds > 0f ? seconds / totalSeconds : 0f;
            // Rounds up, so 4.5 seconds reads 5 and 0.2 seconds reads 1. The text shows 0 only
            // when no time is left.
            m_TimerText.text = ((Int32)Math.Ceiling(seconds)).ToString();
        }

        public void UpdateMySeat(Boolean value)
        {
            m_MySeat.SetActive(value);
        }

        public void UpdateName(String value)
        {
            m_Name.text = value;
        }

        public void UpdateMoney(Int64 value)
        {
            m_Money.text = value.ToString();
        }

        public void UpdateMoneyBg(Boolean value)
        {
            m_MoneyBg.gameObject.SetActive(value);
        }

        public void UpdateIcon(Sprite sprite, Color color)
        {
            mIconSprite = sprite;
            mIconColor = color;
            // Going through UpdateAllIcon keeps the cached icon and the shown icon the same.
            UpdateAllIcon();
        }

        public void ShowJettonChange(Int64 value)
        {
            // A positive value gets a plus sign, so 50 shows "+50". A negative value keeps its own
            // minus sign, and 0 shows "0".
            m_JettonChange.text = value > 0 ? "+" + value : value.ToString();
            m_JettonChange.gameObject.SetActive(true);
        }

        /// <summary>
        /// Fits the money background to the width of the money text.
        /// </summary>
        public void RefreshLayout()
        {
            // Call this after the money text changes, because it reads the text's current
            // preferred width; the height stays the same. A width of 80 gives 100.
            m_MoneyBg.sizeDelta = new Vector2(m_Money.preferredWidth + MoneyBgPadding, m_MoneyBg.sizeDelta.y);
        }
    }
}
