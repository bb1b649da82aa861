/*
 * Shows a short tip whose background widens to fit the text, then hides itself once two seconds
 * have passed. Start records the open time, and Update compares the elapsed time with the delay on
 * every frame. OpenTipsPage and ShowTipsPage take the same steps: set the text, resize the
 * background and tween its vertical scale to 1.
 */
namespace Game6
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame6TipsPage : UIGame6DialogBase
    {
        /// <summary>
        /// Seconds after Start before the page hides itself.
        /// </summary>
        private float mCloseCD = 2f;

        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private Image mContentImage;

        private float mStartPlayTime;

        /// <summary>
        /// Horizontal padding added to the text's preferred width when sizing the background.
        /// </summary>
        private int mInitialLength = 140;

        private void Start()
        {
            base.Start();
            mStartPlayTime = Time.time;
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            mContentText = null;
            mContentImage = null;
        }

        private void Update()
        {
            // Strictly greater, so with the 2-second delay the page hides on the first frame after
            // more than 2 seconds have passed.
            if (Time.time - mStartPlayTime > mCloseCD)
            {
                UIBase.HideWindow(UIGame6Config.S_GAME6_TIPSPAGE);
            }
        }

        public void OpenTipsPage(string content)
        {
            mContentText.text = content;
            // Only the width changes and the height is kept. For example, text with a preferred
            // width of 300 gives a background 440 wide.
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            // Tweens the vertical scale to 1 over 0.25 seconds with an OutQuad ease.
            mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad);
        }

        public void ShowTipsPage(string content)
        {
            mContentText.text = content;
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad);
        }
    }
}
