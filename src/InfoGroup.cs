using UnityEngine;

/// <summary>
/// Parent of the pop-up messages.
/// </summary>
public class InfoGroup : MonoBehaviour
{
    private static InfoGroup _instance;
    public static InfoGroup Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InfoGroup>();
            }

            return _instance;
        }
    }

    public InfoObject infoPrefab;

    /// <summary>
    /// Spawns a pop-up under this group showing text, localized by key when possible.
    /// </summary>
    public void SpawnInfo(string text, string key)
    {
        Instantiate(infoPrefab, transform).Init(text, key);
    }
}
