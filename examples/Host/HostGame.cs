using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: the build list (0 the shop, 1 the driving scene), the frames, and the typed
/// commands, each a click or slider move on a control that the scene wires.
/// </summary>
public static class HostGame
{
    /// <summary>The Saver asset that both scenes hold.</summary>
    public static Saver Saver;

    static readonly Dictionary<string, (GameObject control, Action<float> action)> commands = new Dictionary<string, (GameObject, Action<float>)>();

    public static void Start()
    {
        Saver = ScriptableObject.CreateInstance<Saver>();
        SceneManager.SetBuildList(("Shop", () => Build(ShopScene.Build)), ("Game", () => Build(DrivingScene.Build)));
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    static void Build(Action build)
    {
        commands.Clear();
        build();
    }

    /// <summary>Wires a typed command to a control of the scene being built.</summary>
    public static void Wire(string name, GameObject control, Action<float> action)
    {
        commands[name] = (control, action);
    }

    /// <summary>Runs one typed command; null for quit.</summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0] == "screen")
        {
            return string.Empty;
        }
        if (words[0] == "quit")
        {
            return null;
        }
        float arg = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float a) ? a : 0;
        if (words[0] == "wait")
        {
            Engine.Run(arg);
            return string.Empty;
        }
        string name = words[0] == "up" || words[0] == "cap" ? words[0] + " " + (int)arg : words[0];
        if (!commands.TryGetValue(name, out var command))
        {
            return "No such control here: " + line;
        }
        if (!command.control.activeInHierarchy)
        {
            return "Not shown: " + name;
        }
        Canvas canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
        try
        {
            command.action(arg);
        }
        catch (Exception e)
        {
            // As the engine does with a handler's exception: logged, and the game goes on.
            Debug.Log(e.GetType().Name + ": " + e.Message + " (" + name + ")");
        }
        Engine.Frame();
        if (canvas == null)
        {
            // A loaded scene shows once its scripts have started.
            Engine.Frame();
        }
        return string.Empty;
    }

    /// <summary>The screen, and in the driving scene the train's speed and head position.</summary>
    public static string Screen()
    {
        string screen = Engine.Screen();
        if (TrainStastController.Instance != null && TrainStastController.Instance.status != null)
        {
            screen += string.Format(CultureInfo.InvariantCulture, "Speed {0:F2}, head at {1}\n", TrainStastController.Instance.status.speed, InstanceManager.Instance.trainStart.transform.position);
        }
        return screen + "----\n";
    }
}
