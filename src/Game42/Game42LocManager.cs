/*
 * Answers sound-key lookups from a key=value table read from the Localization text asset on the
 * first call and kept for later ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game42
{
    /// <summary>
    /// The game's own lookup of sound names, read from the lobby's localisation table.
    /// </summary>
    public class Game42LocManager : LMMonoSingleton<Game42LocManager>
    {
        private Dictionary<String, String> mValues;

        public String GetValueByKey(SoundKeyName key)
        {
            if (mValues == null)
            {
                mValues = new Dictionary<String, String>();
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                foreach (String line in asset.text.Split('\n'))
                {
                    Int32 idx = line.IndexOf('=');
                    // idx > 0 skips lines without '=' or with an empty key; a repeated key keeps
                    // its last value, and Trim drops the '\r' of Windows line ends.
                    if (idx > 0)
                    {
                        mValues[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
                    }
                }
            }
            // An absent key throws KeyNotFoundException.
            return mValues[key.ToString()];
        }
    }
}
