/*
 * Loads two numbered sprite sequences from Resources when the component wakes, and publishes
 * itself through the static Instance. Callers can read the arrays only after Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game42
{
    /// <summary>
    /// Holds the game's sprite atlases: the frames of the deal animation and the emoji.
    /// </summary>
    public class UIGame42ResHelper : MonoBehaviour
    {
        private static UIGame42ResHelper mInstance;

        private Sprite[] mCardAtlas;
        private Sprite[] mEmojiAtlas;

        public static UIGame42ResHelper Instance
        {
            get { return mInstance; }
        }

        private void Awake()
        {
            mInstance = this;
            mCardAtlas = LoadAtlas("Textures/Game42/Card/card_");
            mEmojiAtlas = LoadAtlas("Textures/Game42/Emoji/emoji_");
        }

        private static Sprite[] LoadAtlas(String path)
        {
            List<Sprite> res = new List<Sprite>();
            // Loads path0, path1 and so on in order, and stops at the first missing index. With
            // files 0, 1 and 3, only two sprites load. A missing file 0 gives an empty array.
            Sprite sp = Resources.Load<Sprite>(path + 0);
            while (sp != null)
            {
                res.Add(sp);
                sp = Resources.Load<Sprite>(path + res.Count);
            }
            return res.ToArray();
        }

        public Sprite[] GetCardAtlas()
        {
            return mCardAtlas;
        }

        public Sprite[] GetEmojiAtlas()
        {
            return mEmojiAtlas;
        }
    }
}
