/*
 * Keeps the most recently awoken instance in static Instance; StoreLuckyID saves the given id and
 * logs it.
 */
using UnityEngine;

namespace Game17
{
    public class UIGame17Root : MonoBehaviour
    {
        public static UIGame17Root Instance { get; private set; }

        private string mLuckyID;

        private void Awake()
        {
            Instance = this;
        }

        public void StoreLuckyID(string luckyID)
        {
            mLuckyID = luckyID;
            Debug.Log("[game17] lucky id " + mLuckyID);
        }
    }
}
