using System.Collections.Generic;
using UnityEngine;

// Texts and voice names by key, from Resources/Localization.txt ("KEY=text" lines, keys are enum member names).
public class LocManager : LMMonoSingleton<LocManager>
{
    const string LOCALIZATION_FILE = "Localization";

    Dictionary<string, string> mTable;

    public string GetText(TextForKey key)
    {
        return GetValue(key.ToString());
    }

    public string GetGame6Text(Game6TextKey key)
    {
        return GetValue(key.ToString());
    }

    public string GetVoiceByKey(VoiceKey key)
    {
        return GetValue(key.ToString());
    }

    string GetValue(string key)
    {
        if (mTable == null)
        {
            mTable = new Dictionary<string, string>();
            string[] lines = Resources.Load<TextAsset>(LOCALIZATION_FILE).text.Split('\n');
            foreach (string line in lines)
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    mTable[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
        }
        string value;
        // A key missing from the file shows as its own name.
        return mTable.TryGetValue(key, out value) ? value : key;
    }
}
