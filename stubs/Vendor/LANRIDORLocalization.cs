// Stand-in for the LANRIDOR localization SDK: a key -> per-language texts table.
using System.Collections.Generic;
using UnityEngine;

public class LANRIDORLocalization : MonoBehaviour
{
    private static LANRIDORLocalization _instance;
    public static LANRIDORLocalization Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LANRIDORLocalization>();
            }

            return _instance;
        }
    }

    [System.Serializable]
    public class Entry
    {
        public string key;
        public string[] texts;
    }

    public List<Entry> table;

    /// <summary>
    /// Returns texts[index] of the entry with this key, or an empty string when there is none.
    /// </summary>
    public string GetText(string key, int index)
    {
        Entry entry = table.Find(e => e.key == key);
        return entry == null ? string.Empty : entry.texts[index];
    }
}
