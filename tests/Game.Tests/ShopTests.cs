using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void StartUpLoadsTheBookIntoTheItemsAndWritesTheCampaign()
    {
        Play.Start();
        ShopManager shop = ShopManager.Instance;
        Assert.Equal(new[] { "Sparrow", "Comet", "Thunder", "Aurora" }, shop.items.Select(i => i.objStats.name));
        Assert.Equal(5000, shop.items[1].objStats.cost);
        Assert.True(CanvasManagerShop.Instance.mainMenu.activeSelf);
        Assert.All(CanvasManagerShop.Instance.barsElement, bar => Assert.Equal(Color.green, bar.color));
        Assert.Equal(shop.items.Select(i => i.GetParamById("Count").lvlUp), shop.trains.Select(t => t.GetComponentsInChildren<Carriedge>(true).Length));
        Assert.True(File.Exists(Path.Combine(Play.Data, "campain.xml")));
        Assert.Contains("TrainName: Sparrow", HostGame.Screen());
    }
}
