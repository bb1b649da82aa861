/*
 * Polls the lobby's broadcast queue and scrolls each accepted message right to left across both a
 * horizontal and a vertical banner. Every tenth frame CheckPlay takes one message when none is
 * playing and drops it unless it starts with '0' or the current game id. It then strips that id
 * and passes the text through the game 7 table filter and the game 17 lucky-id split before Play
 * starts the tweens. The bPlaying flag links the two halves: CheckPlay sets it, and a tween's
 * OnComplete clears it, tries the next message at once and hides the banner when nothing is taken.
 */
using DG.Tweening;
using LobbyLogic.NW;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// UIBroadcastForVertical.
/// </summary>
public class UIBroadcastForVertical : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    GameObject m_ShowRootH;
    [SerializeField]
    GameObject m_ShowRootV;
    [SerializeField]
    Text m_ValueTextH;
    [SerializeField]
    Text m_ValueTextV;
    /// <summary>
    /// True from the moment CheckPlay hands a message to Play until a banner tween completes; while
    /// set, queued messages wait.
    /// </summary>
    bool bPlaying = false;

    /// <summary>
    /// Kept so the next Play can kill a running scroll before starting a new one on the same text.
    /// </summary>
    Tweener _showHTw;
    Tweener _showVTw;

    #endregion

    /// <summary>
    /// "-1" means unset; Start replaces it with the active scene name, and the id's length decides
    /// how many leading characters CheckPlay strips.
    /// </summary>
    public string mCurGameId = "-1";

    /// <summary>
    /// Runs once per frame.
    /// </summary>
    private void Update()
    {
        // Polls the queue on every tenth frame rather than every frame; at most one message is
        // dequeued per poll.
        if (Time.frameCount % 10 == 0)
        {
            CheckPlay();
        }
    }
    /// <summary>
    /// Called when [destroy].
    /// </summary>
    void OnDestroy()
    {
        // After this, ShowOnce's null check makes any later call return null without touching the
        // banner.
        m_ValueTextH = null;
        m_ValueTextV = null;
    }

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="text"></param>
    private Tweener ShowOnce(Text value, GameObject show, string text)
    {
        if (value == null || show == null)
        {
            return null;
        }
        show.SetActive(true);
        value.text = text;
        // Width and duration follow the horizontal text and its parent's rect, so both banners
        // scroll for the same time.
        float viewWidth = m_ValueTextH.transform.parent.GetComponent<RectTransform>().rect.width;
        float paddingWidth = 100;
        float allWidth = m_ValueTextH.preferredWidth + viewWidth + paddingWidth;
        // Scrolls at 60 units per second: with a preferred width of 400 and a view of 800,
        // allWidth is 1300 and one pass takes about 21.7 seconds.
        float timeLength = allWidth / 60;
        // Starts half the padding past the right edge and ends half the padding beyond the text's
        // own width to the left, so the text enters and leaves fully hidden.
        float startX = viewWidth + paddingWidth / 2;
        float endX = -(value.preferredWidth + paddingWidth / 2);
        var textPos = value.rectTransform.anchoredPosition3D;
        textPos.x = startX;
        value.rectTransform.anchoredPosition = textPos;
        // Three passes, then OnComplete; if the callback starts a new message, Play kills the
        // other banner's tween without completing it, so that tween's callback does not run.
        return value.rectTransform.DOAnchorPosX(endX, timeLength).SetEase(Ease.Linear).SetLoops(3).OnComplete(() =>
        {
            bPlaying = false;
            if (!CheckPlay())
            {
                show.SetActive(false);
            }
        });

    }
    private bool CheckAuth(ref string str)
    {
        bool result = true;
        // Only game 7 filters by table: the first two characters must be "24", "36" or "50" and
        // match the current table type, or be "00" for any table. Example: "24Win" at a T24 table
        // becomes "Win", while at a T36 table it is rejected and str becomes null.
        if (mCurGameId.Equals("7"))
        {
            if (str.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24)
                {
                    str = null;
                    result = false;
                }
            }
            else if (str.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    str = null;
                    result = false;
                }
            }
            else if (str.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    str = null;
                    result = false;
                }
            }
            else if (str.StartsWith("00"))
            {
                result = true;
            }
            else
            {
                str = null;
                result = false;
            }
            if (result)
            {
                // The two-character table code is removed only when the message is accepted;
                // messages for other games come back unchanged with true.
                str = str.Remove(0, 2);
            }
        }

        return result;
    }
    /// <param name="text"></param>
    public void OneYuanLucky(string text)
    {
    }
    private bool CheckLuckyId(ref string str)
    {
        bool result = true;
        // 游戏17播放红包内容是通过字符串来传递的，字符串以``结尾为红包id，然后以red为内容
        // 是为了当游戏界面已经下载过需要点红包时使用
        if (mCurGameId.Equals("17"))
        {
            // Only the first two pieces are used: "abc`Hello" stores "abc" as the lucky id and
            // leaves "Hello" to display, while text with no backtick is kept whole.
            string[] keys = str.Split('`');
            if (keys.Length > 1)
            {
                if(Game17.UIGame17Root.Instance != null)
                {
                    Game17.UIGame17Root.Instance.StoreLuckyID(keys[0]);
                }
                str = keys[1];
            }
            else
            {
                str = keys[0];
            }
        }

        // Always true, so this step never rejects a message.
        return result;
    }
    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="text"></param>
    public void Play(string text)
    {
        // Text before the first '^' is what scrolls; for game 6 the second piece also goes to that
        // game's root. Example: "Win^info" scrolls "Win" and passes "info".
        string[] values = text.Split('^');
        if (mCurGameId.CompareTo("6") == 0)
        {
            if (values.Length >= 2)
            {
                if (UIGame6Root.GetInstance() != null)
                {
                    UIGame6Root.GetInstance().SetBroadcastInfo(values[1]);
                }
            }
        }
        // A running scroll is cut off so that two tweens never move the same text at once.
        if (_showHTw != null)
        {
            _showHTw.Kill();
        }
        if (_showVTw != null)
        {
            _showVTw.Kill();
        }
        _showHTw = ShowOnce(m_ValueTextH, m_ShowRootH, values[0]);
        _showVTw = ShowOnce(m_ValueTextV, m_ShowRootV, values[0]);
    }

    /// <summary>
    /// 检查播放
    /// </summary>
    /// <returns></returns>
    bool CheckPlay()
    {
        if (LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Count > 0 && !bPlaying)
        {
            // The message is removed from the queue before it is checked, so one that fails any
            // check below is dropped for good.
            string text = LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Dequeue();
            if (string.IsNullOrEmpty(text) || text.Length < mCurGameId.Length)
            {
                return false;
            }

            // The id prefix is stripped by length, so "7" strips one character and a scene-name
            // id strips that many.
            string textgameId = text.Substring(0, mCurGameId.Length);

            // A leading '0' lets a message through for any game; the prefix is stripped by length
            // all the same. Example: with id "7", "000Hi" loses one character to become "00Hi",
            // and CheckAuth's "00" branch then leaves "Hi".
            if (text[0] != '0' && textgameId != mCurGameId)
            {
                text = null;
                return false;
            }

            // end 去除 gameId
            text = text.Remove(0, mCurGameId.Length);

            if (!this.CheckAuth(ref text))
            {
                return false;
            }
            if (!this.CheckLuckyId(ref text))
            {
                return false;
            }

            // Set before Play so that the next poll cannot start a second message while this one
            // scrolls.
            bPlaying = true;
            this.Play(text);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当点击充值页面时使用
    /// </summary>
    /// <param name="text"></param>
    public void OnPayBroadcast(string text)
    {
    }
    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="text"></param>
    public void Play1(string text)
    {
        string[] values = text.Split('^');
        if (mCurGameId.CompareTo("6") == 0)
        {
            if (values.Length >= 2)
            {
                if (UIGame6Root.GetInstance() != null)
                {
                    UIGame6Root.GetInstance().SetBroadcastInfo(values[1]);
                }
            }
        }
        if (_showHTw != null)
        {
            _showHTw.Kill();
        }
        if (_showVTw != null)
        {
            _showVTw.Kill();
        }
        _showHTw = ShowOnce(m_ValueTextH, m_ShowRootH, values[0]);
        _showVTw = ShowOnce(m_ValueTextV, m_ShowRootV, values[0]);
    }

    /// <summary>
    /// Start runs before the first Update, so CheckPlay never compares against "-1" unless the
    /// scene is actually named that.
    /// </summary>
    private void Start()
    {
        if (mCurGameId == "-1")
        {
            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }
}
