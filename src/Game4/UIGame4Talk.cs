/*
 * Shows a seat's talk bubble for three seconds, either as an emoji sprite or as text, with the
 * other root hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENNOLIA.PokerBase
{
    /// <summary>
    /// The seat's talk bubble: a chat text, or an emoji picked by its index among the sprites.
    /// </summary>
    public class UIGame4Talk : MonoBehaviour
    {
        [SerializeField]
        private GameObject mTextRootObj;
        [SerializeField]
        private Text mTalkText;
        [SerializeField]
        private GameObject mEmojiRootObj;
        [SerializeField]
        private Image mEmojiImage;

        private const float SHOW_TIME = 3f;

        public void CreateEmoji(bool bVoice, string strContent, Sprite[] mAllSprite)
        {
            int emojiIndex = -1;
            // Content is an emoji only when it is not voice and parses to an index inside
            // mAllSprite, e.g. "2" with 5 sprites; "7", "-1", "hi" or a null array show as text.
            bool isEmoji = !bVoice && mAllSprite != null && int.TryParse(strContent, out emojiIndex)
                && emojiIndex >= 0 && emojiIndex < mAllSprite.Length;
            if (isEmoji)
            {
                mEmojiImage.sprite = mAllSprite[emojiIndex];
            }
            else
            {
                mTalkText.text = strContent;
            }
            mTextRootObj.SetActive(!isEmoji);
            mEmojiRootObj.SetActive(isEmoji);
            gameObject.SetActive(true);
            // Restarting the timer keeps each new message up for a full three seconds.
            CancelInvoke("HideTalk");
            Invoke("HideTalk", SHOW_TIME);
        }

        private void HideTalk()
        {
            gameObject.SetActive(false);
        }
    }
}
