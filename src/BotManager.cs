using System.Linq;
using UnityEngine;

/// <summary>
/// Removes bots the train runs into.
/// </summary>
public class BotManager : MonoBehaviour
{
    private static BotManager _instance;
    public static BotManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BotManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Destroys the "Bot"-tagged object nearest to the train head.
    /// </summary>
    public void DestoyBot()
    {
        Vector3 head = InstanceManager.Instance.trainStart.transform.position;
        Destroy(GameObject.FindGameObjectsWithTag("Bot").OrderBy(bot => (bot.transform.position - head).sqrMagnitude).First());
    }
}
