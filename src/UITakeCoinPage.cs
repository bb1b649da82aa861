using UnityEngine;
using UnityEngine.UI;

// The buy-in page: the player's coin and the room's minimum and maximum buy-in.
public class UITakeCoinPage : MonoBehaviour
{
    [SerializeField]
    Text mCoinText;
    [SerializeField]
    Text mMinGoldText;
    [SerializeField]
    Text mMaxGoldText;

    public void SetTakeCoinPage(long coin, long minGold, long maxGold, string gameId, string roomId, int count, int chairId, bool sitDown, long takeCoin)
    {
        mCoinText.text = coin.ToString();
        mMinGoldText.text = minGold.ToString();
        mMaxGoldText.text = maxGold.ToString();
    }
}
