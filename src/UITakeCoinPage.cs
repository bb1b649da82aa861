/*
 * SetTakeCoinPage must run before OK: it builds the sit-down request that OnOkClick fills with the
 * slider's amount and sends to the lobby as JSON, while Update keeps the amount label in step with
 * the slider.
 */
using System;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

// The buy-in page: the player's coin, the room's minimum and maximum buy-in, and the amount to take
// to the table. OK sends the seat's sit-down request with that amount.
public class UITakeCoinPage : MonoBehaviour
{
    [SerializeField]
    Text mCoinText;
    [SerializeField]
    Text mMinGoldText;
    [SerializeField]
    Text mMaxGoldText;
    [SerializeField]
    Slider mTakeCoinSlider;
    [SerializeField]
    Text mTakeCoinText;
    [SerializeField]
    Button mOkButton;
    [SerializeField]
    Button mCloseButton;

    CS_CMD_SIT_DOWN mSitDown;

    void Awake()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    void Update()
    {
        mTakeCoinText.text = ((long)mTakeCoinSlider.value).ToString();
    }

    public void SetTakeCoinPage(long coin, long minGold, long maxGold, string gameId, string roomId, int count, int chairId, bool sitDown, long takeCoin)
    {
        mCoinText.text = coin.ToString();
        mMinGoldText.text = minGold.ToString();
        mMaxGoldText.text = maxGold.ToString();
        // The slider tops out at the smaller of the room's maximum and the player's coin: coin
        // 3000 with maximum 5000 gives 3000.
        mTakeCoinSlider.maxValue = Math.Min(maxGold, coin);
        mTakeCoinSlider.minValue = minGold;
        // Zero or a negative takeCoin preselects the room's minimum.
        mTakeCoinSlider.value = takeCoin > 0 ? takeCoin : minGold;
        mSitDown = new CS_CMD_SIT_DOWN { cmd = (int)_MsgCode.CMD_SIT_DOWN, gameid = gameId, roomid = roomId, chair = chairId, count = count, sitDown = sitDown };
    }

    void OnOkClick()
    {
        // The slider's float value is truncated to whole coins.
        mSitDown.takeCoin = (long)mTakeCoinSlider.value;
        NetworkHandler.SendLobbyMessage(JsonUtility.ToJson(mSitDown), false);
        // Hiding destroys the page, so the next buy-in must call SetTakeCoinPage again.
        UIBase.HideWindow(UIBase.UI_TAKE_COIN_PAGE);
    }

    void OnCloseClick()
    {
        UIBase.HideWindow(UIBase.UI_TAKE_COIN_PAGE);
    }
}
