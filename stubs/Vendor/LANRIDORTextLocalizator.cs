// Stand-in for the LANRIDOR localization SDK's Text component that shows a localized key.
using UnityEngine;
using UnityEngine.UI;

public class LANRIDORTextLocalizator : MonoBehaviour
{
    private string textKey;

    /// <summary>
    /// Setting the key shows its first text on this object's Text.
    /// </summary>
    public string TextKey
    {
        get { return textKey; }
        set
        {
            textKey = value;
            GetComponent<Text>().text = LANRIDORLocalization.Instance.GetText(value, 0);
        }
    }
}
