using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 0, the shop, built as its scene file would be, with the controls its commands click.
/// </summary>
public static class ShopScene
{
    public const int TrainCount = 4;

    public static void Build()
    {
        Transform prefabs = Prefabs();
        // This is the one wagon template. Every preview's carriedge list below holds this same
        // Carriedge.
        GameObject wagon = Make("Wagon", prefabs, typeof(Carriedge));
        Carriedge wagonCarriedge = wagon.GetComponent<Carriedge>();
        wagonCarriedge.startTrain = Make("Front", wagon.transform).transform;
        wagonCarriedge.endTraind = Make("Back", wagon.transform, new Vector3(0, 0, -8)).transform;
        wagonCarriedge.bigObstacleStart = Make("ObstacleStart", wagon.transform);
        wagonCarriedge.bigObstacleEnd = Make("ObstacleEnd", wagon.transform);

        ShopCamera camera = Make("ShopCamera", null, typeof(ShopCamera)).GetComponent<ShopCamera>();
        Make("SaveManager", null, typeof(SaveManager));
        Make("LoadingManager", null, typeof(LoadingManager));

        AudioManager audioManager = Audio();
        // These fields are named by string, so the names must stay exactly as the fields in
        // AudioManager and ShopManager.
        Set(audioManager, "clickClip", Clip("click"));
        Set(audioManager, "applyClip", Clip("apply"));
        Set(audioManager, "deniedClip", Clip("denied"));
        for (int i = 0; i < 3; i++)
        {
            Make("Pool" + i, audioManager.transform, typeof(AudioSource));
        }

        ShopManager shop = Make("ShopManager", null, typeof(ShopManager)).GetComponent<ShopManager>();
        shop.countParametrs = 4;
        // Five entries, all false to start.
        shop.isLoaded = new bool[5];
        shop.saver = HostGame.Saver;
        shop.mainCamera = camera;
        Set(shop, "cloudId", "TrainBook");
        Set(shop, "cloudListName", "Trains");
        Set(shop, "cloudListNameParam", "Params");
        Set(shop, "cloudListNameCarriedge", "Carriedge");
        Set(shop, "cloudListNameSign", "Signs");
        Set(shop, "cloudListNameParamValues", "ParamValues");
        for (int i = 0; i < TrainCount; i++)
        {
            // Train i runs along x = 20·i from z = −60 through the target at 0 to z = 60. For i =
            // 3 that is x = 60, with both cameras at x = 70.
            float x = i * 20;
            TrainLine line = Make("TrainLine" + i, null, typeof(TrainLine)).GetComponent<TrainLine>();
            line.startPoint = Make("Start", line.transform, new Vector3(x, 0, -60));
            line.target = Make("Target", line.transform, new Vector3(x, 0, 0));
            line.outPoint = Make("Out", line.transform, new Vector3(x, 0, 60));
            line.trainCamera = Make("TrainCamera", line.transform, new Vector3(x + 10, 5, -5));
            line.carriedgeCamera = Make("CarriedgeCamera", line.transform, new Vector3(x + 10, 5, -20));
            // trainLines and items grow in step, so line i belongs to item i. Both match
            // DrivingScene's head and coach prefabs i.
            shop.trainLines.Add(line);

            GameObject preview = Make("TrainPreview" + i, prefabs, typeof(TrainInShop));
            TrainInShop train = preview.GetComponent<TrainInShop>();
            train.speed = 10;
            train.endtrain = Make("End", preview.transform, new Vector3(0, 0, -10)).transform;
            train.carriedge = new List<Carriedge> { wagonCarriedge };
            shop.items.Add(new ShopTrainObj { objStats = new TrainShopItem { name = "Train" + i }, paramStats = new List<ParametrsStats>(), obj = preview });
        }

        GameObject canvas = Canvas();
        CanvasManagerShop ui = canvas.AddComponent<CanvasManagerShop>();
        ui.activeColor = Color.green;
        ui.canBuy = Sprite("canBuy");
        ui.canNotBuy = Sprite("canNotBuy");
        ui.selectButtonOn = Sprite("selectOn");
        ui.selectButtonOff = Sprite("selectOff");
        ui.LoadingPrev = Make("LoadingPrev", canvas.transform, typeof(RectTransform));
        for (int i = 0; i < 5; i++)
        {
            Image bar = Image("Bar" + i, ui.LoadingPrev.transform, "barElement");
            bar.color = Color.gray;
            ui.barsElement.Add(bar);
        }
        ui.shopMenu = Make("ShopMenu", canvas.transform, typeof(RectTransform));
        ui.mainMenu = Make("MainMenu", canvas.transform, typeof(RectTransform));
        Transform menu = ui.mainMenu.transform;
        ui.scoreText = new[] { Text("Money", menu, "0") };
        ui.xpText = new[] { Text("Level", menu, "LEVEL 1") };
        ui.xpBar = Image("XpBar", menu, "xpBar");
        ui.xpBar.type = UnityEngine.UI.Image.Type.Filled;
        ui.nameTrain = Text("TrainName", menu, string.Empty);
        ui.trainCost = Text("Cost", menu, string.Empty);
        ui.trainLvl = Text("RequiredLevel", menu, string.Empty);
        ui.btnBuy = Image("Buy", menu, "canBuy");
        ui.btnNext = Image("Next", menu, "next").gameObject;
        GameObject prev = Image("Prev", menu, "prev").gameObject;
        // The train page button starts with the off sprite and the coach page button with the on
        // sprite.
        ui.parametersButtonTrain = Image("TrainPage", menu, "selectOff");
        ui.parametersButtonCoach = Image("CoachPage", menu, "selectOn");
        ui.btnTrain = ui.parametersButtonTrain.gameObject;
        ui.btnCoach = ui.parametersButtonCoach.gameObject;
        ui.screenTrain = Make("TrainScreen", menu, typeof(RectTransform));
        ui.screenCoach = Make("CoachScreen", menu, typeof(RectTransform));
        for (int i = 0; i < 6; i++)
        {
            ShopParamItem row = Make("Param" + i, ui.screenTrain.transform, typeof(RectTransform), typeof(ShopParamItem)).GetComponent<ShopParamItem>();
            row.nameText = Text(row.name + "Name", row.transform, string.Empty);
            row.lvlText = Text(row.name + "Level", row.transform, string.Empty);
            shop.parametrs.Add(row);
            // row is declared inside the loop body, so each command captures its own row. The
            // command name uses i's value at the time of wiring.
            HostGame.Wire("up " + i, row.gameObject, _ => Click(row.UpgradeParam));
        }
        for (int i = 0; i < 5; i++)
        {
            ShopCapacityTrain slot = Make("Carriage" + i, ui.screenCoach.transform, typeof(RectTransform), typeof(ShopCapacityTrain)).GetComponent<ShopCapacityTrain>();
            slot.lvlText = Text(slot.name + "Level", slot.transform, string.Empty);
            slot.lockedMark = Image("Locked", slot.transform, "locked").gameObject;
            shop.capacityTrain.Add(slot);
            // Each command captures its own slot, as with the rows above.
            HostGame.Wire("cap " + i, slot.gameObject, _ => Click(slot.UpgradeCapacity));
        }
        GameObject cheat = Image("Cheat", menu, "cheat").gameObject;
        GameObject cheatXp = Image("CheatXP", menu, "cheatXp").gameObject;
        ui.cheatBtns = new[] { cheat, cheatXp };
        GameObject play = Image("Play", menu, "play").gameObject;
        GameObject reset = Image("Reset", menu, "reset").gameObject;

        NoMoneyWindow noMoney = Make("NoMoneyWindow", canvas.transform, typeof(RectTransform), typeof(NoMoneyWindow)).GetComponent<NoMoneyWindow>();
        noMoney.panel = Make("NoMoneyPanel", noMoney.transform, typeof(RectTransform));
        // The panel starts hidden. Its message, price and close button are its children, so they
        // show and hide with it.
        noMoney.panel.SetActive(false);
        Text("Message", noMoney.panel.transform, "Not enough money");
        noMoney.priceText = Text("Price", noMoney.panel.transform, string.Empty);
        GameObject close = Image("Close", noMoney.panel.transform, "close").gameObject;

        GameObject loadingPanel = Make("LoadingPanel", canvas.transform, typeof(RectTransform));
        Text("Label", loadingPanel.transform, "Loading...");
        loadingPanel.SetActive(false);
        // This finds the LoadingManager made above, so it must run after that line, and there must
        // be only one.
        Set(Object.FindObjectOfType<LoadingManager>(), "loadingPanel", loadingPanel);

        // ShopManager.Instance and the other instances are looked up on each click, not when the
        // command is wired.
        HostGame.Wire("next", ui.btnNext, _ => Click(() => ShopManager.Instance.ChangeCurrentItem(1)));
        HostGame.Wire("prev", prev, _ => Click(() => ShopManager.Instance.ChangeCurrentItem(-1)));
        HostGame.Wire("buy", ui.btnBuy.gameObject, _ => Click(ShopManager.Instance.BuyTrain));
        HostGame.Wire("close", close, _ => Click(NoMoneyWindow.Instance.CloseWindow));
        HostGame.Wire("train", ui.btnTrain, _ => Click(CanvasManagerShop.Instance.OpenTrainPage));
        HostGame.Wire("coach", ui.btnCoach, _ => Click(CanvasManagerShop.Instance.OpenCoachPage));
        HostGame.Wire("cheat", cheat, _ => Click(ShopManager.Instance.CheatBtn));
        HostGame.Wire("cheatxp", cheatXp, _ => Click(ShopManager.Instance.CheatBtnXP));
        HostGame.Wire("reset", reset, _ => Click(ShopManager.Instance.ClearPP));
        // The scene is loaded by the name Game.
        HostGame.Wire("play", play, _ => Click(() => LoadingManager.Instance.LoadSceneAsync("Game")));
    }

    /// <summary>A shop button plays the click sound, then does its job.</summary>
    static void Click(System.Action action)
    {
        // The sound plays before the action, so it has already played if the action then fails.
        ShopManager.Instance.ClickSound();
        action();
    }
}
