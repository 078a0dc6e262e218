// Stand-in for the Unity engine (not the engine itself): scene loading, player prefs and the
// application's data folder, written from Unity's documented behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder in GAME_DATA_PATH, else a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TrainGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in Application.persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Write() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Write();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    /// <summary>A load happens at the end of the frame: the scene's objects go, the next scene is built.</summary>
    public class SceneManager
    {
        static (string name, Action build)[] buildList = new (string, Action)[0];
        static int active = -1;
        static int pending = -1;

        /// <summary>The stand-in's own call: the host's build list, each scene built by its action.</summary>
        public static void SetBuildList(params (string name, Action build)[] scenes) => buildList = scenes;

        public static int sceneCountInBuildSettings => buildList.Length;

        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? string.Empty : buildList[active].name };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(buildList, s => s.name == sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            Engine.Build(buildList[active].build);
        }
    }
}
