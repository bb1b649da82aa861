using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The talk bubble over a seat: a chat text or an emoji, hidden again after a while.
    /// </summary>
    public class UIGame42PlayerTalk : MonoBehaviour
    {
        private const Single ShowSeconds = 3f;

        [SerializeField]
        private Text m_Text;
        [SerializeField]
        private Image m_Emoji;

        private Coroutine mHideCo;

        /// <summary>
        /// isString: content is the text; otherwise it is the emoji's index in the atlas.
        /// </summary>
        public void ShowContent(Boolean isString, String content, Sprite[] emojiAtlas)
        {
            if (isString)
            {
                m_Text.text = content;
            }
            else
            {
                m_Emoji.sprite = emojiAtlas[Int32.Parse(content)];
            }
            m_Text.gameObject.SetActive(isString);
            m_Emoji.gameObject.SetActive(!isString);

            if (mHideCo != null)
            {
                StopCoroutine(mHideCo);
            }
            mHideCo = StartCoroutine(CoHide());
        }

        private IEnumerator CoHide()
        {
            yield return new WaitForSeconds(ShowSeconds);
            m_Text.gameObject.SetActive(false);
            m_Emoji.gameObject.SetActive(false);
            mHideCo = null;
        }
    }
}
