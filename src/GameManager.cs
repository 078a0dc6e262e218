using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player progress shared between scenes (static fields), plus the driving scene's saved choices,
/// info texts and recorded events.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    public static float money;
    public static float xp;
    public static int lvl = 1;
    /// <summary>
    /// XP needed for the next level, 20 * (lvl + 1).
    /// </summary>
    public static float currentLvlCup = 40;

    public Saver saver;
    public List<TextInfo> infos;

    private List<GameEvent> events = new List<GameEvent>();

    private void Awake()
    {
        // The selected train's Count level sets how many carriages InstanceManager.InitTrain spawns.
        TrainStastController.Instance.stats.carriageCount = saver.paramValues[saver.selectedTrain.GetParamById("Count").lvlUp].carriedge;
    }

    private void Start()
    {
        AudioManager.Instance.PlayMusic(1);
    }

    /// <summary>
    /// Returns the value of the first info with this name, or an empty string when there is none.
    /// </summary>
    public string GetInfo(string name)
    {
        foreach (TextInfo info in infos)
        {
            string value = info.GetValue(name);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the event with this name, creating and keeping it on first use.
    /// </summary>
    public GameEvent GetEvent(string name)
    {
        GameEvent gameEvent = events.Find(e => e.name == name);
        if (gameEvent == null)
        {
            gameEvent = new GameEvent();
            gameEvent.name = name;
            events.Add(gameEvent);
        }

        return gameEvent;
    }
}

/// <summary>
/// Named record of values, each with the name of the source that added it.
/// </summary>
[System.Serializable]
public class GameEvent
{
    public string name;
    public List<bool> values = new List<bool>();
    public List<string> sources = new List<string>();

    public void AddBool(bool value, string source)
    {
        values.Add(value);
        sources.Add(source);
    }

    public void Clear()
    {
        values.Clear();
        sources.Clear();
    }
}
