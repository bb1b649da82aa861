namespace PointGame
{
    using System.Collections;

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A seat's chat bubble: a text or an emoji, shown for a while.
    /// </summary>
    public class UIPointTalk : MonoBehaviour
    {
        [SerializeField]
        private Text mMessageText = null;

        [SerializeField]
        private Image mEmojiImage = null;

        private Coroutine mShowCor = null;

        private const float SHOW_TIME = 3f;

        /// <summary>
        /// With isEmoji the message is the index of the emoji in sprites, otherwise the text.
        /// </summary>
        public void ShowMessage(bool isEmoji, string msg, Sprite[] sprites)
        {
            if (isEmoji)
            {
                mEmojiImage.sprite = sprites[int.Parse(msg)];
            }
            else
            {
                mMessageText.text = msg;
            }
            mMessageText.gameObject.SetActive(!isEmoji);
            mEmojiImage.gameObject.SetActive(isEmoji);

            if (mShowCor != null)
            {
                StopCoroutine(mShowCor);
            }
            mShowCor = StartCoroutine(HideMessage());
        }

        private IEnumerator HideMessage()
        {
            yield return new WaitForSeconds(SHOW_TIME);
            mMessageText.gameObject.SetActive(false);
            mEmojiImage.gameObject.SetActive(false);
            mShowCor = null;
        }
    }
}
