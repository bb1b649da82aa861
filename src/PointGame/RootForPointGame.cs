namespace PointGame
{
    using System.Collections;
    using DominoProto;

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The point game's table root: the seat anchors for 5 and 7 players, the table tip and the
    /// room's settings read from the entered room.
    /// </summary>
    public class RootForPointGame : MonoBehaviour
    {
        private static RootForPointGame mInstance = null;

        /// <summary>
        /// The sit number of the seat last clicked to sit down.
        /// </summary>
        public int mCurSitNum = -1;

        [SerializeField]
        private Transform[] mFivePlayerSeats = null;

        [SerializeField]
        private Transform[] mSevenPlayerSeats = null;

        [SerializeField]
        private Text mTipsText = null;

        private Coroutine mTipsCor = null;

        private const float TIPS_SHOW_TIME = 2f;

        public static RootForPointGame GetInstance()
        {
            return mInstance;
        }

        void Awake()
        {
            mInstance = this;
        }

        public int GetCurRoomCount()
        {
            return GetFixRoomInfo().seatCount;
        }

        public long GetCurAntes()
        {
            return GetFixRoomInfo().antes;
        }

        public Transform GetFivePlayerSeat(int position)
        {
            return mFivePlayerSeats[position];
        }

        public Transform GetSevenPlayerSeat(int position)
        {
            return mSevenPlayerSeats[position];
        }

        /// <summary>
        /// Shows a tip on the table for a while.
        /// </summary>
        public void ShowTip(string tips)
        {
            mTipsText.text = tips;
            mTipsText.gameObject.SetActive(true);
            if (mTipsCor != null)
            {
                StopCoroutine(mTipsCor);
            }
            mTipsCor = StartCoroutine(HideTips());
        }

        private IEnumerator HideTips()
        {
            yield return new WaitForSeconds(TIPS_SHOW_TIME);
            mTipsText.gameObject.SetActive(false);
            mTipsCor = null;
        }

        private FixRoomTexasInfo GetFixRoomInfo()
        {
            return JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().GetRoomEnterInfo().roomInfo.fixRoomPrivate);
        }
    }
}
