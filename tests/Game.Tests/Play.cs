using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the README's start does, each test with its own save folder.</summary>
static class Play
{
    public static string Data;

    public static void Start(bool withBook = true)
    {
        Data = Directory.CreateTempSubdirectory("game-data").FullName;
        Restart(withBook);
    }

    /// <summary>A new run on the same save folder: the game's static state starts afresh.</summary>
    public static void Restart(bool withBook = true)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Data);
        Environment.SetEnvironmentVariable("GAME_BOOK_PATH", withBook ? Path.Combine(AppContext.BaseDirectory, "Books") : Directory.CreateTempSubdirectory("no-book").FullName);
        GameManager.money = 0;
        GameManager.xp = 0;
        GameManager.lvl = 1;
        GameManager.currentLvlCup = 40;
        ShopManager.currentItemIndex = 0;
        ShopManager.currentSelectItemIndex = 0;
        HostGame.Start();
    }

    public static string Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            HostGame.Do(line);
        }
        return HostGame.Screen();
    }
}
