/*
 * Checks single rules behind the scenes by calling their setters and methods directly instead of
 * playing through them: status clamping, trigger recording, localization fallback, shop
 * re-initialization, the loading-bar count and recovery from a bad campaign file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the scenes rest on.</summary>
public class RuleTests
{
    static void Drive()
    {
        Play.Start();
        Play.Do("play", "wait 4");
    }

    [Fact]
    public void StatusIsClampedToTheTrainsLimits()
    {
        Drive();
        TrainStastController controller = TrainStastController.Instance;
        // Durability is clamped to 0 to 100 and capacity to 0 to 40. CheckCapacity is false at a
        // full 40 and true at 0.
        controller.status.durability = 500;
        Assert.Equal(100, controller.status.durability);
        controller.status.durability = -1;
        Assert.Equal(0, controller.status.durability);
        controller.status.capacity = 99;
        Assert.Equal(40, controller.status.capacity);
        Assert.False(controller.CheckCapacity());
        controller.status.capacity = -3;
        Assert.Equal(0, controller.status.capacity);
        Assert.True(controller.CheckCapacity());
    }

    [Fact]
    public void TriggersRecordByTheStateAtPassing()
    {
        Drive();
        // Each pass records one value in the event for the light's colour at that moment, and a
        // pass clears isActive.
        SemaforManager.Instance.isGreen = true;
        Object.FindObjectOfType<Semafor>().Interact();
        SemaforManager.Instance.isGreen = false;
        Object.FindObjectOfType<Semafor>().Interact();
        Assert.Single(GameManager.Instance.GetEvent("SemaforOk").values);
        Assert.Single(GameManager.Instance.GetEvent("Semafor").values);
        Assert.False(SemaforManager.Instance.isActive);
        // Without acceleration, a pass of the sign records false.
        Object.FindObjectOfType<SpeedLimit>().Interact(InstanceManager.Instance.trainStart.path, 0);
        Assert.Equal(new[] { false }, GameManager.Instance.GetEvent("SpeedLimit").values);
        Assert.Equal(string.Empty, GameManager.Instance.GetInfo("Unknown"));
    }

    [Fact]
    public void InfoWithAKeyTheTableLacksShowsItsOwnText()
    {
        Drive();
        InfoGroup.Instance.SpawnInfo("Doors closing", "DoorsKey");
        Assert.Contains("InfoText: Doors closing", Play.Do("wait 0.1"));
    }

    [Fact]
    public void SheetsShorterThanTheItemsAreIgnoredAndRenamedIdsUpdateTheirParameter()
    {
        Play.Start();
        ShopManager shop = ShopManager.Instance;
        ShopTrainObj item = shop.items[0];
        ParametrsStats speed = item.GetParamById("Speed");
        int count = item.paramStats.Count;
        // Init matches the renamed id to the same parameter object rather than adding a new one.
        shop.loadStats[0].idCh1 = "Velocity";
        shop.Init();
        Assert.Same(speed, item.GetParamById("Velocity"));
        Assert.Equal(count, item.paramStats.Count);
        // With two rows for four items, Init leaves the first item's name unchanged.
        shop.loadStats = shop.loadStats.Take(2).ToArray();
        shop.loadStats[0].name = "Renamed";
        shop.Init();
        Assert.Equal("Sparrow", item.objStats.name);
    }

    [Fact]
    public void BarCountsTheSheetsLoadedSoFar()
    {
        Play.Start();
        ShopManager shop = ShopManager.Instance;
        // Two of the five sheets are loaded, so the first two bars turn green whatever positions
        // the loaded sheets hold.
        shop.isLoaded = new[] { true, false, true, false, false };
        CanvasManagerShop.Instance.barsElement.ForEach(bar => bar.color = Color.gray);
        Assert.False(shop.CheckLoadFromGD());
        Assert.Equal(new[] { true, true, false, false, false }, CanvasManagerShop.Instance.barsElement.Select(bar => bar.color.Equals(Color.green)));
    }

    [Fact]
    public void AnUnreadableCampaignFileKeepsTheSaveAndFillsAnEmptyOne()
    {
        Play.Start();
        // An unreadable file leaves the save object in place. An empty campaign gets a first cell
        // that shares the shop saver's loadStats array.
        File.WriteAllText(Path.Combine(Play.Data, "campain.xml"), "not xml");
        SaveManager save = SaveManager.Instance;
        SaveContainer before = save.saveData;
        save.LoadData();
        Assert.Same(before, save.saveData);
        save.saveData = new SaveContainer { campainSaver = new SaveCell[0] };
        save.LoadData();
        Assert.Same(ShopManager.Instance.saver.loadStats, save.saveData.campainSaver[0].loadStats);
    }
}
