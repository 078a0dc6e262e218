using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 1, the driving scene, built as its scene file would be: a loop of track whose end forks
/// into two ways, with signs, lights and a bot on it, the level prefabs and the train prefabs.
/// </summary>
public static class DrivingScene
{
    /// <summary>
    /// 44 waypoints 7.5° apart put the last one at 43 × 7.5 = 322.5°. That leaves a 37.5° gap
    /// before point 0; 48 points would close the circle.
    /// </summary>
    public const int LoopPoints = 44;
    public const float LoopStep = 7.5f;
    public const float Radius = 30;
    public static readonly Vector3 Center = new Vector3(0, 0, 60);

    /// <summary>The loop's waypoint k: counter-clockwise from angle 0, open by a gap at the end.</summary>
    public static Vector3 LoopPoint(int k)
    {
        // k = 0 gives Center + (30, 0, 0) = (30, 0, 60); k = 12 is 90°, about (0, 0, 90).
        float a = k * LoopStep * Mathf.Deg2Rad;
        return Center + new Vector3(Radius * (float)System.Math.Cos(a), 0, Radius * (float)System.Math.Sin(a));
    }

    public static void Build()
    {
        Transform prefabs = Prefabs();
        // Trigger finds this object by the name Track, so it must exist under that name before the
        // first Trigger call.
        Transform track = Make("Track", null).transform;
        // The loop gets no waypoints from Path. The loop below adds them as offsets from point 0,
        // where the parent sits.
        PathParent loop = Path("PathLoop", track, LoopPoint(0), LoopPoint(0), Vector3.zero, 0);
        for (int k = 0; k < LoopPoints; k++)
        {
            Make("Waypoint" + k, loop.transform, LoopPoint(k) - LoopPoint(0));
        }
        // ahead points from the last waypoint across the gap toward point 0. Both branches start
        // at the last waypoint and turn 35° to either side of ahead.
        Vector3 end = LoopPoint(LoopPoints - 1), ahead = (LoopPoint(0) - end).normalized;
        // A negative Y angle turns left. Each branch has 12 waypoints 4 apart, so its last one is
        // 44 from the fork, and its first repeats the loop's last point.
        Path("PathLeft", track, end, end, Quaternion.Euler(0, -35, 0) * ahead, 12);
        Path("PathRight", track, end, end, Quaternion.Euler(0, 35, 0) * ahead, 12);

        // Triggers are placed by loop waypoint: speed limit at 4, activator at 7, bot at 10, and
        // the light at 18 between its near-triggers at 14 and 24.
        SpeedLimit sign = Trigger("SpeedLimit", 4).AddComponent<SpeedLimit>();
        sign.speedLimit = 5;
        GameObject station = Make("Station", track, LoopPoint(7) + new Vector3(0, 0, 5));
        // The station starts inactive and is handed to the Activator on the same waypoint; it
        // stands 5 along z from that waypoint.
        station.SetActive(false);
        Trigger("Activator", 7).AddComponent<Activator>().objects = new[] { station };
        Trigger("Bot", 10).tag = "Bot";
        Trigger("SemaforNear", 14).AddComponent<SemaforNear>();
        Semafor light = Trigger("Semafor", 18).AddComponent<Semafor>();
        light.greenPanel = Make("Green", light.transform);
        light.redpanel = Make("Red", light.transform);
        Trigger("SemaforNear2", 24).AddComponent<SemaforNear>();
        SemaforManager lights = Make("SemaforManager", null, typeof(SemaforManager)).GetComponent<SemaforManager>();
        lights.greenTimer = 3;
        lights.redTimer = 3;

        GameObject canvas = Canvas();
        CanvasManager ui = canvas.AddComponent<CanvasManager>();
        ui.cabin = Image("Cabin", canvas.transform, (Sprite)null);
        ui.cabinSprites = new[] { Sprite("cabin0"), Sprite("cabin1") };
        ui.semaforImage = Image("SemaforIndicator", canvas.transform, (Sprite)null);
        ui.semaforGreen = Sprite("semaforGreen");
        ui.semaforRed = Sprite("semaforRed");
        ScreenUI ask = Make("AskUI", canvas.transform, typeof(RectTransform), typeof(ScreenUI)).GetComponent<ScreenUI>();
        ask.name = "AskUI";
        Text("Question", ask.transform, "Which way?");
        GameObject left = Image("Left", ask.transform, "left").gameObject;
        GameObject right = Image("Right", ask.transform, "right").gameObject;
        ask.gameObject.SetActive(false);
        ui.screens.Add(ask);
        GameObject accel = Image("Accelerator", canvas.transform, "accelerator").gameObject;
        GameObject brake = Image("Brake", canvas.transform, "brake").gameObject;
        GameObject menu = Image("Menu", canvas.transform, "menu").gameObject;

        InfoObject info = Make("Info", prefabs, typeof(RectTransform), typeof(InfoObject)).GetComponent<InfoObject>();
        info.lifeTime = 3;
        info.textInfo = Text("InfoText", info.transform, string.Empty);
        info.textInfo.gameObject.AddComponent<LANRIDORTextLocalizator>();
        Make("InfoGroup", canvas.transform, typeof(RectTransform), typeof(InfoGroup)).GetComponent<InfoGroup>().infoPrefab = info;
        LANRIDORLocalization localization = Make("Localization", null, typeof(LANRIDORLocalization)).GetComponent<LANRIDORLocalization>();
        // The key matches the near-trigger's name and the name added to game.infos below.
        localization.table.Add(new LANRIDORLocalization.Entry { key = "SemaforNear", texts = new[] { "Semaphore ahead: mind the light!" } });

        GameObject loading = Make("LoadingScreen", prefabs, typeof(RectTransform));
        // Only a Filled image shows its fill amount as partial progress.
        Image("Fill", loading.transform, "loadingFill").type = UnityEngine.UI.Image.Type.Filled;
        Text("Label", loading.transform, "Loading...");
        Init init = Make("Init", null, typeof(Init)).GetComponent<Init>();
        init.loadingScreen = loading;
        init.timeDelay = 0.25f;
        // Nothing here adds EnableMeshCollider, so the Init object must already carry it once Init
        // is added. Otherwise GetComponent gives null and this line throws.
        init.GetComponent<EnableMeshCollider>().timeDelay = 0.25f;
        init.prefabs = new[] { Level("Level0", prefabs, "Platform", "Trees", "Houses"), Level("Level1", prefabs, "Bridge", "Hills") };

        // The Rigidbody lets the trigger boxes report the train. Its 2 × 2 × 2 box meets each 3 ×
        // 3 × 3 trigger as it passes that waypoint.
        TrainEngine head = Make("TrainStart", null, LoopPoint(0), typeof(TrainEngine), typeof(Rigidbody), typeof(BoxCollider)).GetComponent<TrainEngine>();
        head.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        head.isEngine = true;
        head.isMainEngine = true;
        head.rotSpeed = 5;
        head.pathCurrentParent = loop;
        // GetComponentsInChildren puts the loop's own transform first, so path holds 45 entries,
        // and the first two (the parent and Waypoint0) both sit at point 0.
        head.path = loop.GetComponentsInChildren<Transform>();
        head.carriedge = Make("Cab", head.transform);
        head.endtrain = Make("Tail", head.transform, new Vector3(0, 0, -10));

        InstanceManager spawner = Make("InstanceManager", null, typeof(InstanceManager)).GetComponent<InstanceManager>();
        spawner.trainStart = head;
        List<Carriedge> heads = new List<Carriedge>(), coaches = new List<Carriedge>();
        // One head and one coach are made per shop train, so index i here matches shop item i.
        for (int i = 0; i < ShopScene.TrainCount; i++)
        {
            heads.Add(Car("Head" + i, prefabs, 10));
            heads[i].startTrain.gameObject.AddComponent<Animator>();
            coaches.Add(Car("Coach" + i, prefabs, 8));
        }
        spawner.trainPrefab = heads.ToArray();
        spawner.carriedgePrefab = coaches.ToArray();
        spawner.bonusTrainPrefab = MakeEngine("BonusTrain", prefabs, false).gameObject;
        spawner.stopLine = Make("StopLine", prefabs);

        TrainStastController stats = Make("TrainStastController", null, typeof(TrainStastController)).GetComponent<TrainStastController>();
        stats.stats = new TrainStast { speedMax = 20, acceleration = 5, brakepower = 10, totalCapacity = 40, durability = 100, mapCorrection = 1 };
        stats.askDistance = 3;

        SndGameManager sounds = Make("SndGameManager", null, typeof(SndGameManager)).GetComponent<SndGameManager>();
        sounds.minPitch = 0.5f;
        sounds.maxPitch = 2;
        sounds.sndEngine = Sound("Engine", sounds.transform, "engine");
        sounds.sndADS = Sound("Ads", sounds.transform, "ads");

        Audio();

        GameManager game = Make("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
        game.saver = HostGame.Saver;
        game.infos.Add(new TextInfo { name = "SemaforNear", value = "Semaphore ahead" });
        Make("WaypointCircuit", null, typeof(WaypointCircuit));
        Make("BotManager", null, typeof(BotManager));
        TrainContol control = Make("TrainContol", null, typeof(TrainContol), typeof(DurabilityManager)).GetComponent<TrainContol>();
        control.durabilityManager = control.GetComponent<DurabilityManager>();
        control.durabilityManager.angleCheckDelay = 3;
        SceneSwaper swaper = Make("SceneSwaper", null, typeof(SceneSwaper)).GetComponent<SceneSwaper>();

        // TrainContol.Instance is read when the command runs, not when it is wired.
        HostGame.Wire("accel", accel, x => TrainContol.Instance.ChangeAccel(x));
        HostGame.Wire("brake", brake, x => TrainContol.Instance.ChangeBrake(x));
        HostGame.Wire("left", left, _ => TrainContol.Instance.MakeChoise(false));
        HostGame.Wire("right", right, _ => TrainContol.Instance.MakeChoise(true));
        HostGame.Wire("menu", menu, _ => swaper.NextScene());
    }

    /// <summary>A way of count waypoints from start along direction, its parent at its first point.</summary>
    static PathParent Path(string name, Transform track, Vector3 position, Vector3 start, Vector3 direction, int count)
    {
        PathParent path = Make(name, track, position, typeof(PathParent)).GetComponent<PathParent>();
        for (int k = 0; k < count; k++)
        {
            // Waypoint k lies 4·k along direction from start, stored as an offset from the parent
            // at position. When start equals position, waypoint 0 sits on the parent.
            Make("Waypoint" + k, path.transform, start - position + direction * 4 * k);
        }
        return path;
    }

    static GameObject Trigger(string name, int waypoint)
    {
        GameObject go = Make(name, GameObject.Find("Track").transform, LoopPoint(waypoint), typeof(BoxCollider));
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.GetComponent<BoxCollider>().size = new Vector3(3, 3, 3);
        return go;
    }

    static GameObject Level(string name, Transform prefabs, params string[] parts)
    {
        GameObject level = Make(name, prefabs);
        foreach (string part in parts)
        {
            // Every part's MeshCollider starts disabled.
            Make(part, level.transform, typeof(MeshCollider)).GetComponent<MeshCollider>().enabled = false;
        }
        return level;
    }

    /// <summary>A wagon or cab: body, end marker length behind it, obstacles, and its engine.</summary>
    static Carriedge Car(string name, Transform prefabs, float length)
    {
        Carriedge car = Make(name, prefabs, typeof(Carriedge)).GetComponent<Carriedge>();
        car.startTrain = Make("Body", car.transform).transform;
        // The end marker sits length behind the body: 10 for a head, 8 for a coach.
        car.endTraind = Make("End", car.transform, new Vector3(0, 0, -length)).transform;
        car.bigObstacleStart = Make("ObstacleStart", car.transform);
        car.bigObstacleEnd = Make("ObstacleEnd", car.transform);
        MakeEngine("Engine", car.transform, true);
        return car;
    }

    static TrainEngine MakeEngine(string name, Transform parent, bool isEngine)
    {
        TrainEngine engine = Make(name, parent, typeof(TrainEngine)).GetComponent<TrainEngine>();
        engine.isEngine = isEngine;
        engine.rotSpeed = 5;
        return engine;
    }

    static AudioSource Sound(string name, Transform parent, string clip)
    {
        AudioSource source = Make(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }
}
