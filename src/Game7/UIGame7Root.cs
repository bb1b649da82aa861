/*
 * Registers itself as Instance in Awake, starts its data panel in Start, and reports the scene
 * status set in the inspector. It can also underline a text by laying underscores over it. It
 * sends history detail requests as JSON inside a game message tagged with the entered room's game
 * id.
 */
using System;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Root : MonoBehaviour
    {
        /// <summary>
        /// Sub-command sent with CMD_GAME_MESSAGE for the detail request.
        /// </summary>
        private const int SUB_HISTORY_DETAIL = 10;

        public static UIGame7Root Instance { get; private set; }

        public enTableType CurTableType;

        [SerializeField]
        private UIGame7DataBase mDataPanel;
        [SerializeField]
        private GameScence mCurScenceStatus;

        private void Awake()
        {
            // Each root that wakes replaces the previous Instance.
            Instance = this;
        }

        private void Start()
        {
            mDataPanel.MyStart();
        }

        public GameScence GetCurScenceStatus()
        {
            return mCurScenceStatus;
        }

        /// <summary>
        /// Lays a line of underscores as wide as the text over it, which draws as an underline.
        /// </summary>
        public void AddXiahuaxian(Text text)
        {
            GameObject line = new GameObject("xiahuaxian");
            line.transform.SetParent(text.transform, false);
            Text lineText = line.AddComponent<Text>();
            lineText.fontSize = text.fontSize;
            lineText.text = "_";
            // Rounds up so the line covers the text. For example, 95 px of text over a 10 px
            // underscore gives 10 underscores.
            int count = Mathf.CeilToInt(text.preferredWidth / lineText.preferredWidth);
            lineText.text = new string('_', count);
        }

        /// <summary>
        /// Sends the detail request as a game message of the entered room's game.
        /// </summary>
        public void SendHistoryDetail(int gameType, string gameIssue, int roomId)
        {
            // A room must have been entered, since gameid comes from its enter info.
            string gameId = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo().gameid;
            HistoryDetailRequest request = new HistoryDetailRequest();
            request.gameType = gameType;
            request.gameIssue = gameIssue;
            request.roomId = roomId;
            // The request travels as JSON text that JsonUtility builds from the private class's
            // public fields.
            UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, gameId, SUB_HISTORY_DETAIL, JsonUtility.ToJson(request));
        }

        [Serializable]
        private class HistoryDetailRequest
        {
            public int gameType;
            public string gameIssue;
            public int roomId;
        }
    }
}
