using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// One domino: its face image, its value and the highlight it flashes with.
    /// </summary>
    public class UIGame42Card : MonoBehaviour
    {
        [SerializeField]
        private Image m_Face;
        [SerializeField]
        private Text m_Value;
        [SerializeField]
        private GameObject m_Flash;
        [SerializeField]
        private Sprite m_FaceSprite;

        public void SetValue(Int32 value)
        {
            m_Value.text = value.ToString();
        }

        /// <summary>
        /// Shows one frame of the deal animation instead of the face.
        /// </summary>
        public void ShowFrame(Sprite frame)
        {
            gameObject.SetActive(true);
            m_Face.sprite = frame;
            m_Value.gameObject.SetActive(false);
        }

        public void ShowFace()
        {
            m_Face.sprite = m_FaceSprite;
            m_Value.gameObject.SetActive(true);
        }

        public Boolean IsShowingFrame()
        {
            return m_Face.sprite != m_FaceSprite;
        }

        public void StopFlash()
        {
            m_Flash.SetActive(false);
        }
    }
}
