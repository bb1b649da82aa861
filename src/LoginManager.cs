/// <summary>
/// Holds the signed-in account and copies its bank-rule and vertical-mode flags into static fields
/// any code can read.
/// </summary>
public class LoginManager : LMMonoSingleton<LoginManager>
{
    // The application id of the live build; UIGame6Root opens the alternate bank page there.
    public const string NORMAL_APP_LIVE_ID = "com.cardgame.live";

    public static bool IsBankRequireRule;
    public static bool IsVerticalMode;

    public AccountBaseInfo mAccountBaseInfo;

    public void SetAccount(AccountBaseInfo info)
    {
        mAccountBaseInfo = info;
        IsBankRequireRule = info.bankRequireRule;
        IsVerticalMode = info.verticalMode;
    }

    public void SetCoin(long coin)
    {
        // Needs SetAccount first; this writes into the held account.
        mAccountBaseInfo.coin = coin;
    }

    public bool IsOpenShowAndBank()
    {
        return mAccountBaseInfo.openShowAndBank;
    }

    public bool IsBankURLNull()
    {
        return string.IsNullOrEmpty(mAccountBaseInfo.bankUrl);
    }
}
