/*
 * Exposes the table's static instance, set in Awake, through which seats read the room's minimum
 * bet and the table shows timed tips. GetMinBet fetches the room-enter reply from the lobby on
 * every call and parses its fixRoomPrivate JSON. ShowTip restarts a two-second timer, so each tip
 * hides two seconds after the latest call, not the earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENNOLIA.PokerBase
{
    public class UIGame4Root : MonoBehaviour
    {
        private static UIGame4Root mInstance;

        [SerializeField]
        private GameObject mTipRootObj;
        [SerializeField]
        private Text mTipText;

        private const float TIP_SHOW_TIME = 2f;

        public static UIGame4Root GetInstance()
        {
            return mInstance;
        }

        private void Awake()
        {
            mInstance = this;
        }

        /// <summary>
        /// The room's minimum bet, from the Texas settings of the room-enter reply.
        /// </summary>
        public long GetMinBet()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo();
            return JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate).minBet;
        }

        public void ShowTip(string strTip)
        {
            mTipText.text = strTip;
            mTipRootObj.SetActive(true);
            CancelInvoke("HideTip");
            Invoke("HideTip", TIP_SHOW_TIME);
        }

        private void HideTip()
        {
            mTipRootObj.SetActive(false);
        }
    }
}
