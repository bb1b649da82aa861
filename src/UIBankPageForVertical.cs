using UnityEngine;
using UnityEngine.UI;

public class UIBankPageForVertical : MonoBehaviour
{
    [SerializeField]
    Text mRoomText;
    [SerializeField]
    Text mCoinText;

    public void OpenBankPage(bool inGame, bool fromLobby, string roomId, bool vertical)
    {
        mRoomText.text = roomId;
        mCoinText.text = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin.ToString();
    }
}
