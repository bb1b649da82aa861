/*
 * Drives one chair at the poker table. It switches the seat between a seated player's poker panel,
 * an invite prompt and a sit-down prompt, and forwards round events (chips, cards, results,
 * animations) to one of two UIGame4PlayerPoker panels. The panel that receives most calls is
 * chosen by mMode, which InitPlayerMode sets. When that panel is null or the mode is neither Game
 * nor Watch, most forwarding methods do nothing. The seat also keeps its own bookkeeping: chair
 * and room IDs, player ID and name, the chips bet this turn, bet state and a playing flag. The
 * expected order is InitPlayerMode, then SetPlayerData, then the round calls; PlayerExitGame
 * returns the seat to its empty look.
 */
using RENNOLIA.PokerBase;
using UnityEngine;
using DG.Tweening;
using ClientProto;
using UnityEngine.UI;
using TexaspokerProto;

public class UIGame4Player : MonoBehaviour
{
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame; //游戏账号玩家动画UI
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;//观战账号玩家动画UI
    [SerializeField]
    private GameObject mPokerRootObj; //玩家扑克Root
    [SerializeField]
    private GameObject mInviteRootObj; //邀请Root
    [SerializeField]
    private GameObject mSitdownRootObj; //坐下Root

    [SerializeField]
    private Button mInviteButton; //邀请Button
    [SerializeField]
    private Button mSitdownButton; //坐下Button                                                    
    [SerializeField]
    private UIGame4Talk mTalk;  //玩家说话界面
    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip; //玩家当前回合下注筹码
    
    /// <summary>
    /// Stays -1 until SetPlayerData assigns a chair. It is passed to the take-coin page when
    /// sitting down and written into several log lines.
    /// </summary>
    private int mChairID = -1; //椅子ID
    
    private string mID = string.Empty; //玩家ID
    private string mName = string.Empty; //玩家名字

    /// <summary>
    /// Picks which of the two panels receives forwarded calls. Any value other than Game or Watch
    /// turns most forwarding methods into no-ops.
    /// </summary>
    private UEnumDefine.PlayerMode mMode; //玩家UI模式
    /// <summary>
    /// Set by SetPlayerData and handed to the take-coin page in PlayerSitDown.
    /// </summary>
    private string mRoomID;
    /// <summary>
    /// Running total this seat has bet in the current turn. AddTurnChip adds to it, SetTurnChip
    /// overwrites it, and ClearPlayerTurnChip and ResetPlayerDataInfo set it to 0.
    /// </summary>
    private long mTurnAllChip; //当前玩家这一回合的下注数
    /// <summary>
    /// Holds the int value of the last PlayerBetState passed to AddTurnChip or the raw value given
    /// to SetBetState. ResetPlayerDataInfo leaves it untouched; only ResetBetState zeroes it.
    /// </summary>
    private int mBetState;//当前玩家 下注状态
    /// <summary>
    /// Read by IsPlayer and IsActivePlaying and passed to the raise animation. InitPlayerMode and
    /// PlayerExitGame clear it through ResetPlayerDataInfo or directly.
    /// </summary>
    private bool mIsPlaying; //玩家是否打牌

    void Start()
    {
        
    }

    /// <summary>
    /// 邀请好友
    /// </summary>
    private void InveteFriendForPlay()
    {
        // Click handler for the invite button, registered in OnEnable. It only plays the button
        // sound and logs.
        LMMonoSingleton<SoundManager>.GetInstance().PlayButtonSound(UEnumDefine.SoundType.Button);
        Debug.Log("邀请好友");
    }

    private void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// 初始化玩家UI模式
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="isActive"></param>
    public void InitPlayerMode(UEnumDefine.PlayerMode mode, bool isActive)
    {
        // Player ID, name, turn chips and playing flag are cleared before the mode changes, so a
        // reused seat starts empty. Chair ID, room ID and bet state keep their values.
        ResetPlayerDataInfo();
        mMode = mode;
        // Controls whether the whole seat is shown. IsActivePlaying also reads this GameObject's
        // activeSelf.
        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 得到玩家ID
    /// </summary>
    /// <returns></returns>
    public string GetPlayerID()
    {
        return mID;
    }

    /// <summary>
    /// 获取玩家名字
    /// </summary>
    /// <returns></returns>
    public string GetPlayerName()
    {
        return mName;
    }

    /// <summary>
    /// 玩家添加筹码
    /// </summary>
    /// <param name="playerBetStates"></param>
    /// <param name="addChip"></param>
    public void AddTurnChip(UEnumDefine.PlayerBetState playerBetStates, long addChip)
    {
        // The seat widget plays its own chip tween only when neither panel's GameObject is active
        // and the amount is positive. When a panel is shown, the panel call below handles the chip
        // display instead.
        var isRight = true;

        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            isRight = false;
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            isRight = false;
        } 

        if (isRight && addChip > 0)
        {
            mPlayerStartUpChip.IChipTween(UEnumDefine.MoveMode.FOLD, addChip, false);
        }

        Debug.LogError("AddTurnChip：" + addChip);

        // The panel is given the running total, not the increment. With 50 already bet this turn
        // and addChip 150, mTurnAllChip becomes 200 and the panel receives 200.
        mTurnAllChip += addChip;
        // Each call overwrites the stored bet state with the state of the latest action.
        mBetState = ((int)playerBetStates);
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AddTurnChip(playerBetStates, mTurnAllChip);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AddTurnChip(playerBetStates, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// 显示坐下
    /// </summary>
    public void ShowSitDown()
    {
        // The button is enabled in both branches; only the "jiantou" child's visibility depends on
        // coins. For example, with a minimum bet of 10 and 15 coins, 15 < 20, so the arrow is
        // hidden; with 20 coins it is shown. The Find result is used without a null check, so that
        // child must exist under the sit-down root.
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            //设置坐下按钮是否可以点击
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin < UIGame4Root.GetInstance().GetMinBet() * 2)
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 切换坐下与邀请显示
    /// </summary>
    /// <param name="showSitDown"></param>
    public void SwitchSitDownAndInvite(bool showSitDown)
    {
        // Acts only when the invite prompt is currently shown. It hides the invite and calls
        // ShowSitDown, which re-checks the coin arrow. If neither prompt is active, as on an
        // occupied seat, nothing changes.
        if (showSitDown)
        {
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
            {
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
        else if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
        {
            mSitdownRootObj.gameObject.SetActive(false);
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 是属于观战玩家
    /// </summary>
    public bool IsBelongWatch()
    {
        // This is a pure reference comparison and ignores mMode. It returns true whenever the two
        // serialized panels are different objects. It returns false when both fields hold the same
        // panel or both are null.
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 玩家坐下
    /// </summary>
    private void PlayerSitDown()
    {
        // The room's gold limits come from the fixRoomPrivate JSON in the last room-enter info
        // held by LobbyManager. That JSON must parse into FixRoomTexasInfo for minGold and maxGold
        // to be read.
        ClientProto.SC_CMD_ROOM_ENTER_body mCreateBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo();

        ClientProto.FixRoomTexasInfo mFixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(mCreateBody.roomInfo.fixRoomPrivate);
        
        // This gate uses the room's minGold, a different threshold from the twice-minimum-bet
        // check that ShowSitDown uses for the arrow. If coins are short, a tip is shown and no
        // page opens.
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin < mFixRoomTexasInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlayButtonSound(UEnumDefine.SoundType.Button);

        long playerCoin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;

        // The take-coin page is configured only if UIBase.SetVisible returns an object carrying
        // UITakeCoinPage. Chair and room IDs go to that page; this method sends nothing else
        // itself.
        GameObject tGameObject = UIBase.SetVisible(UIBase.UI_TAKE_COIN_PAGE, false);
        if (tGameObject != null)
        {
            UITakeCoinPage tUITakeCoinPage = tGameObject.GetComponent<UITakeCoinPage>();
            if (tUITakeCoinPage != null)
            {
                tUITakeCoinPage.SetTakeCoinPage(playerCoin, mFixRoomTexasInfo.minGold, mFixRoomTexasInfo.maxGold, mCreateBody.gameid, mRoomID, 1, mChairID, true, 0L);
            }
        }
    }

    /// <summary>
    /// 显示是否弃牌
    /// </summary>
    public void ShowIsFold()
    {
        // Same dispatch as the other forwarders: Game mode goes to the game panel and Watch mode
        // to the watch panel. A null panel or any other mode makes the call a no-op.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowIsFold();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowIsFold();
            }
        }
    }

    /// <summary>
    /// 设置玩家当前下注筹码数量
    /// </summary>
    /// <param name="iChips"></param>
    public void SetChips(long iChips)
    {
        // Only the panel's displayed chip count is set; mTurnAllChip is not changed here.
        Debug.LogError("SetChips:" + GetChairID() + ":" + iChips);
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(iChips);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(iChips);
            }
        }
    }

    /// <summary>
    /// 获取发送扑克牌动画
    /// </summary>
    /// <returns></returns>
    public UIGame4SendCardAnimation GetPlayerSendCardAnimation()
    {
        // Returns null when the mode's panel is missing or the mode is unknown.
        // DuangAllPlayerCards checks for that null before playing.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetPlayerPokerSendCardAnimation();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetPlayerPokerSendCardAnimation();
            }
        }
        return null;
    }

    /// <summary>
    /// 获取玩家扑克界面的Transform
    /// </summary>
    /// <returns></returns>
    public Transform GetPlayerHeadTransform()
    {
        // Can return null in the same cases as GetPlayerSendCardAnimation, so callers must check
        // before using the Transform.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetHeadTransform();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetHeadTransform();
            }
        }
        return null;
    }

    /// <summary>
    /// 清除玩家牌牌数据信息
    /// </summary>
    public void ClearPlayerPokerInfo()
    {

        // Both panels are cleared whatever the mode, so the inactive panel keeps no stale card
        // data after a mode switch.
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearPlayerPokerInfo();
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearPlayerPokerInfo();
        }
    }

    /// <summary>
    /// 设置摊牌的玩家W扑克数据
    /// </summary>
    /// <param name="cardsArray"></param>
    public void SetPlayerPokerShowAllCards(int[] cardsArray, bool bWinPlayer)
    {
        // This check only logs and does not change which panel receives the cards.
        if (IsBelongWatch())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":" );
        }
      

        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerPokerShowAllCards(cardsArray, bWinPlayer);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerPokerShowAllCards(cardsArray, bWinPlayer);
            }
        }
    }
    /// <summary>
    /// 播放累计
    /// </summary>
    public void IChipTweenCollect()
    {
        // This is an exact float comparison. The seat widget collects its chips only when its
        // local Y scale is exactly 1; any other scale skips the collect, but the panel call below
        // still runs.
        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.CollectChip();
        }

        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.IChipTweenCollect();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.IChipTweenCollect();
            }
        }
    }
    /// <summary>
    /// 显示牌型
    /// </summary>
    /// <param name="bestCard"></param>
    /// <param name="worstCard"></param>
    /// <param name="cardType"></param>
    public void ShowPotCards(long bestCard, long worstCard, long cardType)
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPotCards(bestCard, worstCard, cardType);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPotCards(bestCard, worstCard, cardType);
            }
        }
    }

    /// <summary>
    /// 显示比牌结果
    /// </summary>
    /// <param name="potCmpRes"></param>
    public void ShowPotCmpRes(TexaspokerProto.PotCmpRes potCmpRes)
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPotCmpRes(potCmpRes);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPotCmpRes(potCmpRes);
            }
        }
    }

    /// <summary>
    /// 显示比牌玩家的扑克
    /// </summary>
    /// <param name="cmpPlayer"></param>
    /// <param name="cardsArr"></param>
    public void ShowCmpPlayerCards(TexaspokerProto.CmpPlayer cmpPlayer, int[] cardsArr)
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCmpPlayerCards(cmpPlayer, cardsArr);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCmpPlayerCards(cmpPlayer, cardsArr);
            }
        }
    }

    /// <summary>
    /// 显示底牌UI
    /// </summary>
    public void ShowPlayerBuyButtomCardUI()
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // The panel is always told to show the UI (true); this seat has no call that
                // passes false.
                mUIGame4PlayerPokerGame.ShowPlayerBuyButtomCardUI(true);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerBuyButtomCardUI(true);
            }
        }
    }
    /// <summary>
    /// 判断玩家加注的倍数
    /// </summary>
    /// <param name="iSpendChip"></param>
    public void ShowPlayerRaiseButtonAnimation(long iSpendChip)
    {

        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // The seat's current playing flag is passed along with the amount.
                mUIGame4PlayerPokerGame.ShowPlayerRaiseButtonAnimation(iSpendChip, mIsPlaying);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerRaiseButtonAnimation(iSpendChip, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// 显示玩家操作界面
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowPlayerOperate(bool isShow)
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayerOperate(isShow);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerOperate(isShow);
            }
        }
    }

    /// <summary>
    /// 设置输赢筹码
    /// </summary>
    /// <param name="winChip"></param>
    public void SetTurnChip(long winChip)
    {
        Debug.LogError("SetTurnChip：" + winChip);
        // This replaces the running total instead of adding to it. After SetTurnChip(500), a
        // following AddTurnChip of 100 gives the panel 600.
        mTurnAllChip = winChip;
    }

    /// <summary>
    /// 清除玩家观察筹码
    /// </summary>
    public void ClearWatchChipFly()
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearWatchChipFly();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearWatchChipFly();
            }
        }
    }

    /// <summary>
    /// 玩家准备
    /// </summary>
    public void ClearPlayerPcPokerInfo()
    {
        // The seat chip widget is reset first, then the game panel is cleared. The watch panel is
        // cleared only if it is a different object, so a shared panel is not cleared twice. Card
        // data on both panels is cleared last. SetPlayerData calls this, so every seat assignment
        // starts from cleared panels.
        RestorePlayerAnimetionSendCard();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearPlayerPcPokerInfo();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearPlayerPcPokerInfo();
            }
        }
        //玩家扑克数据信息清除
        ClearPlayerPokerInfo();
    }

    /// <summary>
    /// 恢复玩家靥数据信息
    /// </summary>
    public void RestorePlayerAnimetionSendCard()
    {
        // Calls Init on the seat chip widget; ClearPlayerPcPokerInfo calls this before clearing
        // the panels.
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// 得到当前玩家在这一轮次下注的数
    /// </summary>
    /// <returns></returns>
    public long GetPlayerTurnAllChip()
    {
        return mTurnAllChip;
    }

    /// <summary>
    /// 设置玩家打牌
    /// </summary>
    /// <param name="isTrue"></param>
    public void SetIsPlaying(bool isTrue)
    {
        mIsPlaying = isTrue;
    }

    /// <summary>
    /// 方向冠军筹码动画
    /// </summary>
    /// <param name="dele"></param>
    /// <param name="targetPos_window"></param>
    public Tween PlayerChampionChipTween(bool dele, Transform targetPos_window,bool moreWin = false)
    {
        // When dele is true, the mode's panel builds the tween toward targetPos_window and the
        // Tween is returned so the caller can chain or wait on it.
        if (dele)
        {
            if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.PlayerChampionChipTween(true, targetPos_window,moreWin);
                }
            }
            else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.PlayerChampionChipTween(true, targetPos_window, moreWin);
                }
            }
        }
        else
        {
            // When dele is false, both panels are called with a null target and no Tween is
            // returned. Null is also returned when the mode is unknown or its panel is missing.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayerChampionChipTween(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayerChampionChipTween(false, null, false);
            }
        }
        return null;
    }


    /// <summary>
    /// 得到玩家当前操作状态
    /// </summary>
    public int GetIsBetState()
    {
        return mBetState;
    }

    #region 玩家初始化函数


    /// <summary>
    /// 添加玩家界面的监听事件
    /// </summary>
    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable. Toggling the seat with SetActive, as
        // InitPlayerMode does, therefore does not stack duplicate click handlers.
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(InveteFriendForPlay);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(PlayerSitDown);
        }
    }

    /// <summary>
    /// 移除玩家界面的监听事件
    /// </summary>
    private void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(InveteFriendForPlay);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(PlayerSitDown);
        }
    }

    /// <summary>
    /// 得到下注的筹码数
    /// </summary>
    /// <returns></returns>
    public long GetAllSpendChip()
    {
        // This is the panel's own spent-chip figure and is separate from mTurnAllChip. It is 0
        // when there is no panel for the mode.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetAllSpendChip();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetAllSpendChip();
            }
        }
        return 0;
    }

    /// <summary>
    /// 播放玩家发牌动画
    /// </summary>
    public void DuangAllPlayerCards()
    {
        // Plays the mode panel's send-card animation if one exists; otherwise it does nothing.
        UIGame4SendCardAnimation sendCardAnimation = GetPlayerSendCardAnimation();
        if (sendCardAnimation != null)
        {
            sendCardAnimation.Play();
        }
    }

    /// <summary>
    /// 设置玩家手牌
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="iCard"></param>
    public void ShowPlayerHandCard(int iIndex, int iCard)
    {
        // iIndex and iCard go unchanged to the mode's panel.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayerHandCard(iIndex, iCard);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerHandCard(iIndex, iCard);
            }
        }
    }

    /// <summary>
    /// 注册该玩家椅子座位ID
    /// </summary>
    /// <param name="member"></param>
    /// <param name="chairID"></param>
    /// <param name="roomID"></param>
    public void SetPlayerData(ClientProto.RoomMember member, int chairID, string roomID)
    {
        // Chair and room IDs are stored before the panels are cleared, so both are set whether or
        // not a member is given.
        mChairID = chairID;
        mRoomID = roomID;
        ClearPlayerPcPokerInfo();
        // A non-null member means the seat is occupied. The poker root is shown, both prompts are
        // hidden, and only the mode's panel is activated and filled with the member data.
        if (member != null)
        {
            mID = member.id;
            mName = member.name;

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetPlayerPokerInfo(member);
                }
            }
            else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetPlayerPokerInfo(member);
                }
            }
        }
        else
        {
            // A null member means an empty seat. The poker root is hidden and the game panel is
            // activated under it while the watch panel is hidden. mID and mName keep any earlier
            // values on this path.
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            // Game mode offers the invite prompt on an empty seat, and Watch mode offers the
            // sit-down prompt through ShowSitDown. Any other mode leaves both prompts as they
            // were.
            if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
    }

    /// <summary>
    /// 重置玩家信息
    /// </summary>
    private void ResetPlayerDataInfo()
    {
        // Chair ID, room ID, mode and bet state are deliberately not touched here.
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }
    /// <summary>
    /// 玩家退出
    /// </summary>
    public void PlayerExitGame(long iTurnJetton)
    {
        // The seat returns to its empty look: the poker root is hidden and the prompt for the mode
        // is shown, as in the empty branch of SetPlayerData. Then card data and player data are
        // cleared.
        mIsPlaying = false;

        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }

        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                ShowSitDown();
            }
        }
        ClearPlayerPokerInfo();

        ResetPlayerDataInfo();

        Debug.LogError("iTurnJetton:" + iTurnJetton);
        // A positive iTurnJetton flies those chips from the seat widget with true as the last
        // argument, where AddTurnChip passes false. A value of 0 or less plays no chip tween.
        if (iTurnJetton > 0)
        {
            mPlayerStartUpChip.IChipTween(UEnumDefine.MoveMode.FOLD, iTurnJetton, true);
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearPlayerPcPokerInfo();
        }
        // The game panel's clear is skipped when it is the same object as the watch panel, which
        // was just cleared. The watch panel is then hidden in both cases.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ClearPlayerPcPokerInfo();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除玩家这一轮次下注的数
    /// </summary>
    /// <returns></returns>
    public void ClearPlayerTurnChip()
    {
        Debug.LogError("clearTurnChip");
        // Zeroes only the turn total; bet state and the panels' displays are not touched.
        mTurnAllChip = 0;
    }

    /// <summary>
    /// 查询玩家是否是打牌状态
    /// </summary>
    /// <returns></returns>
    public bool IsPlayer()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// 查询玩家是否显示且在打牌
    /// </summary>
    /// <returns></returns>
    public bool IsActivePlaying()
    {
        bool isActivePlaying = false;
        // Uses activeSelf, not activeInHierarchy, so a seat whose parent is hidden still counts if
        // its own GameObject is active and it is playing.
        if (gameObject.activeSelf && mIsPlaying)
        {
            isActivePlaying = true;
        }
        return isActivePlaying;
    }

    /// <summary>
    /// 查询玩家是否自动操作
    /// </summary>
    /// <returns></returns>
    public bool IsAutoAction()
    {
        // Always returns false; nothing in this class turns on an automatic action.
        return false;
    }

    /// <summary>
    /// 玩家叫配刀
    /// </summary>
    /// <param name="cardsArr"></param>
    /// <param name="specialColor"></param>
    /// <param name="delay"></param>
    public void ShowCCPPotCards(int[] cardsArr, bool specialColor = false, float delay = 0f)
    {
        // This log line fires when both panel fields hold the same object. Unlike most forwarders,
        // the panel is then called without a null check, so the mode's panel must be assigned.
        if (!IsBelongWatch())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.PlayerCCPPotCards(cardsArr, specialColor, delay);
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.PlayerCCPPotCards(cardsArr, specialColor, delay);
        }
    }

    /// <summary>
    /// 播放玩家胜利动画
    /// </summary>
    /// <param name="fDelay"></param>
    public void PlayPlayerWinAnimation(float fDelay = 0f)
    {
        // No null check here either; the panel for the current mode must exist before a win
        // animation is requested.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.PlayPlayerWinAnimation(fDelay);
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.PlayPlayerWinAnimation(fDelay);
        }
    }

    /// <summary>
    /// 显示玩家操作提示
    /// </summary>
    /// <param name="strTip"></param>
    /// <param name="fTime"></param>
    public void ShowPlayerOperateTip(string strTip, float fTime)
    {
        // The tip is shown only in Game mode and only when the two panel fields are different
        // objects. Watch mode never gets the tip.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowPlayerOperateTip(strTip, fTime);
        }
    }

    /// <summary>
    /// 设置玩家下注状态
    /// </summary>
    /// <param name="iBetState"></param>
    public void SetBetState(int iBetState)
    {
        // Stores the raw int without checking it against PlayerBetState.
        mBetState = iBetState;
    }

    /// <summary>
    /// 重置玩家下注状态
    /// </summary>
    public void ResetBetState()
    {
        // Zero is the cleared bet state; GetIsBetState returns it until the next AddTurnChip or
        // SetBetState.
        mBetState = 0;
    }

    /// <summary>
    /// 得到这个玩家的座位ID
    /// </summary>
    public int GetChairID()
    {
        return mChairID;
    }


    /// <summary>
    /// 该玩家显示扑克面板信息
    /// </summary>
    /// <param name="pokerSeat"></param>
    public void ShowPlayerPokerInfo(TexaspokerProto.hisMemberInfo pokerSeat, bool isWin)
    {
        // This method ignores mMode. It always shows the game panel and hides the watch panel,
        // then fills or clears the game panel from the record. pokerSeat must be non-null and the
        // game panel assigned, because both are used without checks.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }
        // bIsSet chooses between a filled seat (poker root shown, prompts hidden) and an
        // invite-only seat. The sit-down prompt is hidden on both paths.
        if (pokerSeat.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.ShowPlayerPokerInfo(pokerSeat, isWin);
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.SetInvite();
        }
    }

    /// <summary>
    /// 当前轮次完成判定
    /// </summary>
    public void TurnCompleteJudge()
    {
        // Despite the name, no judgement is made here; it only starts the mode panel's over
        // animation. StopPlayerOverAnimation stops it.
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayerOverAnimation();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerOverAnimation();
            }
        }
    }

    /// <summary>
    /// 停止玩家结束动画
    /// </summary>
    public void StopPlayerOverAnimation()
    {
        if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopPlayerOverAnimation();
            }
        }
        else if (mMode == UEnumDefine.PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopPlayerOverAnimation();
            }
        }
    }

    #endregion


    #region 玩家说话表情函数


    /// <summary>
    /// 玩家说话界面显示
    /// </summary>
    /// <param name="bVoice"></param>
    /// <param name="strContent"></param>
    /// <param name="mAllSprite"></param>
    public void ShowPlayerTalk(bool bVoice, string strContent, Sprite[] mAllSprite)
    {
        // Forwards to the talk view whatever the mode and whether or not the seat is occupied.
        // mTalk must be assigned.
        mTalk.CreateEmoji(bVoice, strContent, mAllSprite);
    }

    #endregion
}
