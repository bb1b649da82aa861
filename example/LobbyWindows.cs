/*
 * Registers the lobby's shared windows as prefabs: two waiting windows with preset texts, a tip
 * window made of a single Text, and the coin and bank pages.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The lobby's window prefabs, loaded by UIBase.SetVisible from "Prefabs/UI/<name>".
    public static class LobbyWindows
    {
        public static void Register()
        {
            Waiting(UIBase.UI_SHOW_WAITING, "Please wait...");
            Waiting(UIBase.UI_SHOW_WAITING_BALANCE, "Refreshing the balance...");
            Window<Text>(UIBase.UI_SHOW_TIP);
            Window<UITakeCoinPage>(UIBase.UI_TAKE_COIN_PAGE);
            Window<UIBankPage>(UIBase.UI_BANK_PAGE);
            Window<UIBankPageForVertical>(UIBase.UI_BANK_PAGE_VERTICAL);
            Window<UIBankGartaroPage>(UIBase.UI_BANK_GARTARO_PAGE);
        }

        static GameObject Window<T>(string name) where T : Component
        {
            return SceneBuilder.Prefab<T>("Prefabs/UI/" + name, name);
        }

        /// <summary>
        /// A waiting window is a Text prefab whose text is set once, at registration.
        /// </summary>
        static void Waiting(string name, string text)
        {
            Window<Text>(name).GetComponent<Text>().text = text;
        }
    }
}
