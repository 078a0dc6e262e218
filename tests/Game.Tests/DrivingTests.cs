/*
 * Drives whole play sessions through the host. Play.Start opens the shop on a new save folder,
 * Play.Do feeds text commands and returns the screen text, and Engine.Frame or timed waits advance
 * the game. Each test reaches the driving scene through Drive or DriveToJunction, then checks
 * level loading, the train, the track and the trackside triggers through the scene singletons.
 * Head and Parts re-read InstanceManager on every use, so each test sees the objects of its own
 * run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DrivingTests
{
    /// <summary>Opens the shop, runs the shop commands, plays and waits for the level to load.</summary>
    static InstanceManager Drive(params string[] shop)
    {
        Play.Start();
        Play.Do(shop);
        // Four seconds covers the level load, which the Init test shows ends within 3.6 seconds of
        // play.
        Play.Do("play", "wait 4");
        return InstanceManager.Instance;
    }

    static TrainEngine Head => InstanceManager.Instance.trainStart;

    [Fact]
    public void PlayShowsTheLoadingPanelAndMenuWrapsBackToTheShop()
    {
        Play.Start();
        // The loading text appears in the same call, before any frame runs; the scene index
        // changes only after the next frame.
        LoadingManager.Instance.LoadSceneAsync("Game");
        Assert.Contains("Label: Loading...", HostGame.Screen());
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Play.Do("menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void InitCopiesTheLevelsWithTheBarThenEnablesCollidersInTurnAndSpawns()
    {
        Play.Start();
        Play.Do("play", "wait 1");
        // The fill is still 0 after one second and reaches 0.5 at 1.6 seconds. The player train is
        // spawned only once the bar hides, at most two seconds later.
        Image fill = Object.FindObjectsOfType<Image>().Single(i => i.name == "Fill");
        Assert.Equal(0, fill.fillAmount);
        Play.Do("wait 0.6");
        Assert.Equal(0.5f, fill.fillAmount);
        Assert.Null(InstanceManager.Instance.playerParent);
        Until(() => !fill.gameObject.activeInHierarchy, 2);
        Assert.NotNull(InstanceManager.Instance.playerParent);
        Assert.Equal(new[] { "Platform(Clone)", "Trees(Clone)", "Houses(Clone)", "Bridge(Clone)", "Hills(Clone)" }, Object.FindObjectsOfType<MeshCollider>().Select(c => c.name));
        var enabledAt = new System.Collections.Generic.List<int>();
        // Over 120 frames the count of enabled colliders may rise by at most one per frame. The
        // five switch-ons must come 15 or 16 frames apart, for example at frames 0, 15, 31, 46 and
        // 62.
        for (int frame = 0, count = 0; frame < 120; frame++, Engine.Frame())
        {
            int now = Object.FindObjectsOfType<MeshCollider>().Count(c => c.enabled);
            Assert.InRange(now - count, 0, 1);
            if (now > count) enabledAt.Add(frame);
            count = now;
        }
        Assert.Equal(5, enabledAt.Count);
        Assert.All(enabledAt.Zip(enabledAt.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 15, 16));
    }

    [Fact]
    public void TheSelectedTrainStandsAtTheStartWithItsCarriagesInARowBehind()
    {
        // The cheats fund and unlock the third item, buy selects it, and two Count upgrades
        // lengthen it to four Carriedge objects: one head model and three coaches.
        InstanceManager spawner = Drive("cheat", "cheat", "cheatxp", "next", "next", "buy", "up 3", "up 3");
        Assert.Contains("Cabin [cabin1]", HostGame.Screen());
        Assert.Equal(DrivingScene.LoopPoint(0), Head.transform.position);
        Assert.Equal(3, spawner.trainsEngine.Count);
        Assert.Equal(4, spawner.btrains.Count);
        Carriedge[] cars = spawner.playerParent.GetComponentsInChildren<Carriedge>();
        Assert.Equal("Head2(Clone)", cars[0].name);
        Assert.All(cars.Skip(1), c => Assert.Equal("Coach2(Clone)", c.name));
        // Only the first car shows its front obstacle, and only the last shows its rear one.
        Assert.Equal(new[] { true, false, false, false }, cars.Select(c => c.bigObstacleStart.activeSelf));
        Assert.Equal(new[] { false, false, false, true }, cars.Select(c => c.bigObstacleEnd.activeSelf));
        // Going back from the head, the first car end lies about 10 units away and each further
        // end about 8, each allowed up to 0.5 short. Every end stays within 5 units inside the
        // loop's radius.
        float[] gaps = { 10, 8, 8, 8 };
        Vector3 front = Head.transform.position;
        for (int i = 0; i < gaps.Length; i++)
        {
            Vector3 end = spawner.endTrainsList[i].position;
            Assert.InRange(Vector3.Distance(front, end), gaps[i] - 0.5f, gaps[i] + 0.01f);
            Assert.InRange((end - DrivingScene.Center).magnitude, DrivingScene.Radius - 5, DrivingScene.Radius + 0.01f);
            front = end;
        }
        Assert.Equal(100, TrainStastController.Instance.status.durability);
        Assert.Equal(0, TrainStastController.Instance.status.capacity);
    }

    [Fact]
    public void AcceleratorDrivesTheTrainAlongTheTrackAndTheBrakeStopsIt()
    {
        InstanceManager spawner = Drive();
        AudioSource engine = SndGameManager.Instance.sndEngine;
        // After five seconds of full throttle, the speed lies between 5 and 20 and the engine
        // sound has risen above half pitch and half volume.
        Play.Do("accel 1", "wait 5");
        float speed = TrainStastController.Instance.status.speed;
        Assert.InRange(speed, 5, 20);
        Assert.InRange(TrainStastController.Instance.status.angle, 10, 40);
        Assert.True(engine.pitch > 0.5f && engine.volume > 0.5f);
        // The head keeps to the circular track, at most 2 inside or 0.5 outside the radius, and
        // has passed z 70.
        Assert.InRange((Head.transform.position - DrivingScene.Center).magnitude, DrivingScene.Radius - 2, DrivingScene.Radius + 0.5f);
        Assert.True(Head.transform.position.z > 70);
        TrainEngine[] parts = spawner.trainsEngine.Prepend(Head).ToArray();
        for (int i = 1; i < parts.Length; i++)
        {
            Assert.InRange(Vector3.Distance(parts[i - 1].transform.position, parts[i].transform.position), 6, 11);
        }
        // Twenty seconds of full brake bring the speed under 0.05, and one more second moves the
        // head less than 0.05.
        Play.Do("brake 1", "wait 20");
        Assert.True(TrainStastController.Instance.status.speed < 0.05f);
        Vector3 stopped = Head.transform.position;
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(stopped, Head.transform.position) < 0.05f);
    }

    static void DriveToJunction()
    {
        Drive();
        Play.Do("accel 1");
        // Steps half a second at a time, at most 40 times, until the screen asks which way.
        for (int i = 0; i < 40 && !Play.Do("wait 0.5").Contains("Which way?"); i++) { }
        Assert.True(Head.isMakeChoise);
    }

    static TrainEngine[] Parts => InstanceManager.Instance.trainsEngine.Concat(InstanceManager.Instance.btrains).Prepend(Head).ToArray();

    [Fact]
    public void RightAtTheJunctionTakesTheHeadAndEveryCarriageOntoTheRightWayOnce()
    {
        DriveToJunction();
        // The second click adds nothing: each part holds a single true choice.
        Play.Do("right", "wait 0.02", "right");
        Assert.All(Parts, e => Assert.Equal(new[] { true }, e.playerChoises));
        Play.Do("wait 8");
        Assert.All(Parts, e => Assert.Equal("PathRight", e.pathCurrentParent.name));
    }

    [Fact]
    public void WithNoChoiceEveryPartTakesTheLeftWayAndALateClickChangesNone()
    {
        DriveToJunction();
        // With no click, the head turns left within two seconds and the prompt is gone. A choice
        // made after that leaves every part on the left branch.
        Until(() => Head.pathCurrentParent.name == "PathLeft", 2);
        Assert.DoesNotContain("Which way?", HostGame.Screen());
        TrainContol.Instance.MakeChoise(true);
        Play.Do("wait 8");
        Assert.All(Parts, e => Assert.Equal("PathLeft", e.pathCurrentParent.name));
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    static void Until(System.Func<bool> condition, float seconds = 20)
    {
        // Each frame advances one 60th of a second, so a 2-second limit allows about 120 frames.
        // The final assert fails the test if the condition never held.
        for (float t = 0; t < seconds && !condition(); t += 1f / 60f)
        {
            Engine.Frame();
        }
        Assert.True(condition());
    }

    [Fact]
    public void TheWarningShowsTheLightAndInfoPassingRecordsItAndTheNextWarningClears()
    {
        Drive();
        SemaforManager lights = SemaforManager.Instance;
        Semafor light = Object.FindObjectOfType<Semafor>();
        bool wasGreen = lights.isGreen;
        // Within 3.1 seconds the light flips, and its green and red panels follow the new state.
        Play.Do("wait 3.1");
        Assert.NotEqual(wasGreen, lights.isGreen);
        Assert.Equal(lights.isGreen, light.greenPanel.activeSelf);
        Assert.Equal(!lights.isGreen, light.redpanel.activeSelf);

        GameEvent red = GameManager.Instance.GetEvent("Semafor"), green = GameManager.Instance.GetEvent("SemaforOk");
        Play.Do("accel 1");
        Until(() => lights.isActive);
        Assert.Contains("InfoText: Semaphore ahead: mind the light!", Play.Do("wait 0.1"));
        Assert.Contains(lights.isGreen ? "SemaforIndicator [semaforGreen]" : "SemaforIndicator [semaforRed]", HostGame.Screen());
        Until(() => red.values.Count + green.values.Count > 0);
        // Passing records exactly one true value: in SemaforOk on green or in Semafor on red. The
        // indicator is gone 0.1 seconds later, and the next warning empties both event lists.
        Assert.Equal(new[] { true }, (lights.isGreen ? green : red).values);
        Assert.DoesNotContain("SemaforIndicator", Play.Do("wait 0.1"));
        Until(() => red.values.Count + green.values.Count == 0);
        Assert.All(Object.FindObjectsOfType<SemaforNear>(), near => Assert.True(near.isFirst));
    }

    [Fact]
    public void SignRecordsATooFastPassActivatorSwitchesOnAndTheBotIsRemoved()
    {
        Drive();
        GameObject station = Object.FindObjectOfType<Activator>().objects[0];
        Play.Do("accel 1");
        // Full throttle until the Bot object is removed. On the way, the speed sign records one
        // too-fast pass as true.
        Until(() => GameObject.Find("Bot") == null);
        Assert.Equal(new[] { true }, GameManager.Instance.GetEvent("SpeedLimit").values);
        Assert.True(station.activeSelf);
    }

    [Fact]
    public void PopUpsShowOnlyWhatTheyHoldAndGoAfterTheirLifetime()
    {
        Drive();
        // Of an empty text with a key and a text with no key, only the second yields an InfoText
        // line, and none remains after 3.1 more seconds.
        InfoGroup.Instance.SpawnInfo(string.Empty, "SemaforNear");
        InfoGroup.Instance.SpawnInfo("Doors closing", null);
        Assert.Equal(new[] { "InfoText: Doors closing" }, Play.Do("wait 0.1").Split('\n').Where(l => l.StartsWith("InfoText")));
        Play.Do("wait 3.1");
        Assert.DoesNotContain("InfoText", HostGame.Screen());

        InfoObjectMoney reward = SceneKit.Make("Reward", InfoGroup.Instance.transform, typeof(InfoObjectMoney)).GetComponent<InfoObjectMoney>();
        reward.moneyText = SceneKit.Text("Money", reward.transform, string.Empty);
        reward.xpText = SceneKit.Text("Xp", reward.transform, string.Empty);
        reward.durabilityText = SceneKit.Text("Durability", reward.transform, string.Empty);
        reward.lifeTime = 5;
        // The reward shows only its non-zero rows: 150 money and -3 durability, with no xp row.
        reward.Init(150, 0, -3);
        Assert.Contains("Money: 150\nDurability: -3\n", Play.Do("screen"));
        Assert.DoesNotContain("Xp:", HostGame.Screen());
    }

    [Fact]
    public void StopLineStandsThirtyFiveWaypointsAheadUntilDeactivated()
    {
        InstanceManager spawner = Drive();
        // The stop line sits at the waypoint 35 ahead of the head's current index and is parented
        // to the waypoint 40 ahead.
        spawner.IntanceStopLine();
        Assert.Equal(Head.path[Head.currentIndex + 35].position, spawner.activeStopLine.transform.position);
        Assert.Same(Head.path[Head.currentIndex + 40], spawner.activeStopLine.transform.parent);
        spawner.DeactivateStopline();
        Engine.Frame();
        Assert.True(spawner.activeStopLine == null);
    }
}
