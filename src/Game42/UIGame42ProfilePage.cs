/*
 * Shows one shared profile page. The first call to OpenProfilePage creates the page from its
 * prefab under UIGame42Root.Instance and keeps it in a static field. Each call then fills in the
 * icon, name, money, packet money and own-seat mark, and activates the page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The page with a player's head icon, name and money, made from its prefab when first opened.
    /// </summary>
    public class UIGame42ProfilePage : MonoBehaviour
    {
        public const String PrefabPath = "Prefabs/Game42/UIGame42ProfilePage";

        [SerializeField]
        private Image m_Icon;
        [SerializeField]
        private Text m_Name;
        [SerializeField]
        private Text m_Money;
        [SerializeField]
        private Text m_PacketMoney;
        [SerializeField]
        private GameObject m_MyMark;

        private static UIGame42ProfilePage mPage;

        public static void OpenProfilePage(Int32 icon, String name, Int64 totalJetton, Int64 allPacketJetton, Boolean isMySeat)
        {
            // Later calls reuse the stored page. If that page is destroyed, Unity's null
            // comparison makes this test true again and a new page is created.
            if (mPage == null)
            {
                // Needs UIGame42Root.Instance to be set already, which means the root's Awake must
                // have run.
                GameObject go = Instantiate(Resources.Load<GameObject>(PrefabPath), UIGame42Root.Instance.transform);
                mPage = go.GetComponent<UIGame42ProfilePage>();
            }

            mPage.m_Icon.sprite = IconHelper.GetHeadIconSprite(icon);
            mPage.m_Name.text = name;
            mPage.m_Money.text = totalJetton.ToString();
            mPage.m_PacketMoney.text = allPacketJetton.ToString();
            mPage.m_MyMark.SetActive(isMySeat);
            mPage.gameObject.SetActive(true);
        }
    }
}
