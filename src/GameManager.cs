/*
 * A singleton that stores an exit page and a game id, shows tip texts in the tip window, and
 * returns back-reason texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : LMMonoSingleton<GameManager>
{
    public enum TipType
    {
        enType_Tip,
    }

    ConfigPage mExitPage;
    string mExitGameId;

    public void SetExitPage(ConfigPage page)
    {
        mExitPage = page;
    }

    public void SetExitGameId(string gameId)
    {
        mExitGameId = gameId;
    }

    public static void ShowTip(string text, TipType type, string title)
    {
        GameObject tip = UIBase.SetVisible(UIBase.UI_SHOW_TIP, false);
        if (tip != null)
        {
            // Only the first Text under the returned window receives the message, and a null
            // window is skipped.
            tip.GetComponentInChildren<Text>().text = text;
        }
    }

    // The server sends the reason as readable text.
    public static string GetBackReasonText(string reason)
    {
        return reason;
    }
}
