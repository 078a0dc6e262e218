/*
 * Plays the shop scene through text commands and checks browsing, buying, upgrades, cheats, reset,
 * audio and the campaign file. Play.Start loads the item table from the book folder. Play.Restart
 * begins a new run on the same save folder, which is how the tests check what persists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static ShopManager Shop => ShopManager.Instance;
    static CanvasManagerShop Ui => CanvasManagerShop.Instance;

    [Fact]
    public void StartUpLoadsTheBookIntoTheItemsAndWritesTheCampaign()
    {
        Play.Start();
        // The book's sheet fills four items. Each shop train holds as many Carriedge children,
        // inactive ones included, as its Count level.
        Assert.Equal(new[] { "Sparrow", "Comet", "Thunder", "Aurora" }, Shop.items.Select(i => i.objStats.name));
        Assert.Equal(5000, Shop.items[1].objStats.cost);
        Assert.True(Ui.mainMenu.activeSelf);
        Assert.False(Ui.LoadingPrev.activeSelf);
        Assert.All(Ui.barsElement, bar => Assert.Equal(Color.green, bar.color));
        Assert.Equal(Shop.items.Select(i => i.GetParamById("Count").lvlUp), Shop.trains.Select(t => t.GetComponentsInChildren<Carriedge>(true).Length));
        // Start-up also writes the campaign file with the loaded sheet.
        Assert.Equal("Sparrow", SaveContainer.Load(Path.Combine(Play.Data, "campain.xml")).campainSaver[0].loadStats[0].name);
        Assert.Contains("TrainName: Sparrow", HostGame.Screen());
    }

    [Fact]
    public void WithTheBookMissingTheItemsComeFromTheCampaignFile()
    {
        Play.Start();
        // The restart points at an empty book folder, so the items come from the campaign file the
        // first run wrote.
        Play.Restart(withBook: false);
        Assert.Equal(new[] { "Sparrow", "Comet", "Thunder", "Aurora" }, Shop.items.Select(i => i.objStats.name));
        Assert.Equal(12000, Shop.items[2].objStats.cost);
        Assert.Contains("TrainName: Sparrow", HostGame.Screen());
    }

    [Fact]
    public void BrowsingWrapsShowsCostOrLevelRowsAndSlotsAndIsRestored()
    {
        Play.Start();
        // Going back from item 0 wraps to the last of the four, which is locked by level.
        string screen = Play.Do("prev");
        Assert.Equal(3, ShopManager.currentItemIndex);
        Assert.Contains("RequiredLevel: Requires lvl 3", screen);
        Assert.Contains("Buy [canNotBuy]", screen);
        screen = Play.Do("next", "next");
        Assert.Contains("TrainName: Comet", screen);
        Assert.Contains("Cost: 5000", screen);
        // Comet shows four of six parameter rows, the fourth named Carriages, and four of five
        // capacity slots with only the first unlocked. Back on the owned Sparrow there is no Buy
        // button.
        Assert.Equal(new[] { true, true, true, true, false, false }, Shop.parametrs.Select(p => p.gameObject.activeSelf));
        Assert.Equal("Carriages", Shop.parametrs[3].nameText.text);
        Assert.Equal(new[] { true, true, true, true, false }, Shop.capacityTrain.Select(s => s.gameObject.activeSelf));
        Assert.Equal(new[] { false, true, true, true }, Shop.capacityTrain.Take(4).Select(s => s.locked));
        Assert.DoesNotContain("Buy [", Play.Do("prev"));

        Transform camera = Shop.mainCamera.transform;
        Play.Do("next", "wait 1.5");
        Assert.True(Vector3.Distance(camera.position, Shop.trainLines[1].trainCamera.transform.position) < 0.5f);
        TrainInShop left = Shop.trains[0];
        float z = left.transform.position.z;
        Assert.Same(Shop.trainLines[0].outPoint.transform, left.target);
        Play.Do("wait 0.5");
        Assert.True(left.gameObject.activeSelf && left.transform.position.z > z);
        Play.Do("wait 3.1");
        Assert.False(left.gameObject.activeSelf);

        // The saved index brings Comet back after a restart.
        Play.Restart();
        Assert.Contains("TrainName: Comet", HostGame.Screen());
    }

    [Fact]
    public void BuyingPaysOwnsAndSelectsOtherwiseTheNoMoneyWindowOpens()
    {
        Play.Start();
        Play.Do("next", "buy");
        Assert.True(NoMoneyWindow.Instance.panel.activeSelf);
        Assert.DoesNotContain("Not enough money", Play.Do("close"));
        // One cheat gives 10000, short of Thunder's 12000, so the window opens again and nothing
        // is bought.
        Play.Do("cheat", "next", "buy");
        Assert.False(Shop.items[2].objStats.isOwn);
        Assert.True(NoMoneyWindow.Instance.panel.activeSelf);

        // Comet costs 5000, leaving 5000. The selection is saved, and the purchase is logged to
        // analytics, asks for an ad and plays apply.
        Play.Do("close", "prev", "buy");
        Assert.Equal(5000, GameManager.money);
        Assert.Equal(1, ShopManager.currentSelectItemIndex);
        Assert.Equal(1, HostGame.Saver.trainIndex);
        Assert.Equal("Buy Item:Comet", LANRIDORFlurry.Instance.events.Last());
        Assert.Equal("buyitem", GBNHZshow.Instance.shown.Last());
        Assert.Equal("apply", Object.FindObjectsOfType<AudioSource>().SelectMany(s => s.playedOneShots).Last().name);
        Play.Restart();
        Assert.True(Shop.items[1].objStats.isOwn);
    }

    [Fact]
    public void UpgradingCountPaysAddsAWagonAndOpensASlotAndLasts()
    {
        Play.Start();
        // While slot 1 is locked, clicking it opens no window.
        Play.Do("cap 1");
        Assert.False(NoMoneyWindow.Instance.panel.activeSelf);
        // The Count upgrade costs 200, shown in the window.
        Play.Do("up 3");
        Assert.True(NoMoneyWindow.Instance.panel.activeSelf);
        Assert.Equal("200", NoMoneyWindow.Instance.priceText.text);
        // 10000 less 200 leaves 9800. The upgrade adds a second carriage and unlocks slot 1, whose
        // click then costs 50.
        Play.Do("close", "cheat", "up 3");
        Assert.Equal(9800, GameManager.money);
        Assert.Equal(2, Shop.items[0].GetParamById("Count").lvlUp);
        Assert.Equal(2, Shop.trains[0].GetComponentsInChildren<Carriedge>().Length);
        Assert.Equal(new[] { false, false, true }, Shop.capacityTrain.Take(3).Select(s => s.locked));
        Play.Do("cap 1");
        Assert.Equal(9750, GameManager.money);
        // At the top level a click pays nothing and opens no window.
        Play.Do("up 0", "up 0", "up 0", "up 0", "up 0", "up 0", "cap 1", "cap 1", "cap 1", "cap 1", "cap 1");
        // Both parameters stop at level 5 after paying 1500 and 700 in all, and the extra clicks
        // play denied.
        Assert.Equal(new[] { 5, 5 }, new[] { "Speed", "Train1" }.Select(id => Shop.items[0].GetParamById(id).lvlUp));
        Assert.Equal(9750 - 1500 - 700, GameManager.money);
        Assert.False(NoMoneyWindow.Instance.panel.activeSelf);
        Assert.Equal("denied", AudioManager.Instance.gameObject.GetComponents<AudioSource>()[1].playedOneShots.Last().name);
        // Levels and carriages survive a restart.
        Play.Restart();
        Assert.Equal(2, Shop.items[0].GetParamById("Count").lvlUp);
        Assert.Equal(5, Shop.items[0].GetParamById("Train1").lvlUp);
        Assert.Equal(2, Shop.trains[0].GetComponentsInChildren<Carriedge>().Length);
    }

    [Fact]
    public void CheatsRaiseMoneyAndLevelAndPagesSwapSprites()
    {
        Play.Start();
        Assert.Contains("Money: 10000", Play.Do("cheat"));
        Assert.Contains("Level: LEVEL 2", Play.Do("cheatxp"));
        // The page commands swap the two buttons' sprites.
        Assert.Contains("TrainPage [selectOn]\nCoachPage [selectOff]", Play.Do("coach"));
        Assert.Contains("TrainPage [selectOff]\nCoachPage [selectOn]", Play.Do("train"));
        // After this call no cheat button is left on the screen.
        Ui.UpdateCheatBtns();
        Assert.DoesNotContain("Cheat", Play.Do("screen"));
    }

    [Fact]
    public void ResetWipesProgressAndReloadsTheShop()
    {
        Play.Start();
        // Reset returns to scene 0 with only the first item owned and Count back at 1.
        Play.Do("cheat", "next", "buy", "up 3", "reset", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { true, false, false, false }, Shop.items.Select(i => i.objStats.isOwn));
        Assert.Equal(1, Shop.items[1].GetParamById("Count").lvlUp);
    }

    [Fact]
    public void MusicFollowsTheSceneSoundsPlayAndASecondManagerGoes()
    {
        Play.Start();
        AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("menuMusic", music.clip.name);
        Assert.True(music.isPlaying);
        Play.Do("next", "buy", "up 0");
        // Clicks and the denial play as one-shots on the manager's second AudioSource.
        Assert.Equal(new[] { "click", "click", "click", "denied" }, music.gameObject.GetComponents<AudioSource>()[1].playedOneShots.Select(c => c.name));
        AudioClip horn = SceneKit.Clip("horn");
        // PlaySound plays on the first child's source, which is moved to the target's position.
        AudioManager.Instance.PlaySound(horn, Shop.trainLines[2].target.transform);
        AudioSource pool = AudioManager.Instance.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Same(horn, pool.playedOneShots.Single());
        Assert.Equal(Shop.trainLines[2].target.transform.position, pool.transform.position);

        // The second manager is removed, and entering the game scene swaps the clip to gameMusic.
        Object.Instantiate(AudioManager.Instance.gameObject);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Play.Do("play", "wait 0.1");
        Assert.Equal("gameMusic", AudioManager.Instance.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void CampaignFileWritesAndReadsItsCells()
    {
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "campain.xml");
        var cell = new SaveCell { loadStats = new[] { new ShopItemStats { name = "Comet", cost = 5000 } }, paramStats = new[] { new ParametrsStats { id = "Count", maxLvlUp = 5 } } };
        new SaveContainer { campainSaver = new[] { cell } }.Save(path);
        Assert.Equal("Comet", SaveContainer.Load(path).campainSaver[0].loadStats[0].name);
        // The file reads back both by path and from its text, and it contains a Saves element.
        SaveContainer read = SaveContainer.LoadFromText(File.ReadAllText(path));
        Assert.Equal(5, read.campainSaver[0].paramStats[0].maxLvlUp);
        Assert.Contains("<Saves>", File.ReadAllText(path));
    }
}
