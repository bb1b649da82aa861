/*
 * Shows one value as text: Init empties it, and SetData prints the value's ToString result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField]
        private Text mValueText;

        public void Init()
        {
            mValueText.text = string.Empty;
        }

        public void SetData(object data)
        {
            // data must not be null here.
            mValueText.text = data.ToString();
        }
    }
}
