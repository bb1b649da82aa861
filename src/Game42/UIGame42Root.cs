using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The table's root: the seats reach the pages of the table through it.
    /// </summary>
    public class UIGame42Root : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_LackOfFundPage;
        [SerializeField]
        private Text m_LackOfFundType;
        [SerializeField]
        private Text m_LackOfFundChair;

        private static UIGame42Root mInstance;

        public static UIGame42Root Instance
        {
            get { return mInstance; }
        }

        private void Awake()
        {
            mInstance = this;
        }

        /// <summary>
        /// Opens the page that asks for money to play on; type says why, chairId for which seat.
        /// </summary>
        public void OpenLackOfFundPage(Int32 type, Int32 chairId)
        {
            m_LackOfFundType.text = type.ToString();
            m_LackOfFundChair.text = chairId.ToString();
            m_LackOfFundPage.SetActive(true);
        }
    }
}
