using UnityEngine;

// The window manager: each window is the prefab "Prefabs/UI/<name>", instantiated when it opens and kept by name until it is hidden.
public static class UIBase
{
    public const string UI_SHOW_WAITING = "UIShowWaiting";
    public const string UI_SHOW_WAITING_BALANCE = "UIShowWaitingBalance";
    public const string UI_SHOW_TIP = "UIShowTip";
    public const string UI_TAKE_COIN_PAGE = "UITakeCoinPage";
    public const string UI_BANK_PAGE = "UIBankPage";
    public const string UI_BANK_PAGE_VERTICAL = "UIBankPageForVertical";
    public const string UI_BANK_GARTARO_PAGE = "UIBankGartaroPage";

    public static GameObject SetVisible(string name, bool flag)
    {
        GameObject window = PrefabLoaderFactory.GetObjWithCached("Prefabs/UI/" + name, false);
        if (window == null)
        {
            Debug.LogError("no window " + name);
            return null;
        }
        window.name = name;
        window.SetActive(true);
        return window;
    }

    // A hidden window is dropped: the next SetVisible opens it afresh.
    public static void HideWindow(string name)
    {
        PrefabLoaderFactory.DestroyObjWithCached("Prefabs/UI/" + name);
    }

    // The bank page that asks for the rules is the vertical one.
    public static string GetGameBankName()
    {
        return LoginManager.IsBankRequireRule ? UI_BANK_PAGE_VERTICAL : UI_BANK_PAGE;
    }

    public static string GetGameBankGartaroName()
    {
        return UI_BANK_GARTARO_PAGE;
    }

    public static void SendMessageWS(ClientProto._MsgCode code, string gameId, int subCmd, string content)
    {
        NetworkHandler.SendGameMessage(code, gameId, subCmd, content);
    }
}
