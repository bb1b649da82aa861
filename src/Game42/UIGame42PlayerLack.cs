using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The dice numbers a player is known to lack, one text each.
    /// </summary>
    public class UIGame42PlayerLack : MonoBehaviour
    {
        [SerializeField]
        private Text[] m_Texts;

        public void ShowTexts(Int32[] dice)
        {
            for (Int32 i = 0; i < m_Texts.Length; i++)
            {
                Boolean show = dice != null && i < dice.Length;
                m_Texts[i].gameObject.SetActive(show);
                if (show)
                {
                    m_Texts[i].text = dice[i].ToString();
                }
            }
        }
    }
}
