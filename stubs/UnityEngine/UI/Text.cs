// Stand-in for the Unity engine.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string mText = "";

        public string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }

        public int fontSize { get; set; } = 20;

        // Every character is half an em wide: 10 at the default size.
        public float preferredWidth
        {
            get { return mText.Length * fontSize * 0.5f; }
        }
    }
}
