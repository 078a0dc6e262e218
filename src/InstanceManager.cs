/*
 * Builds the player's train at the start of a run. StartOut calls Load, which reads the saved
 * train and location indices and picks the cabin sprite, then InitTrain, which spawns a head and
 * carriages end to end along the route, each with one bonus-train engine. InitTrain registers the
 * head's path in WaypointCircuit and finally calls DetectStartIndex so every spawned engine starts
 * at its nearest waypoint. GetDistance keeps a running total in summ that places each unit further
 * along the route.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceManager : MonoBehaviour
{
    private static InstanceManager _instance;

    public static InstanceManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<InstanceManager>();
            }

            return _instance;
        }
    }

    public TrainEngine trainStart;
    public Carriedge[] trainPrefab;
    public Carriedge[] carriedgePrefab;
    public GameObject[] LocationsPrefab;
    public GameObject bonusTrainPrefab;
    public GameObject stationPrefab;

    public List<Transform> endTrainsList;
    public List<TrainEngine> trainsEngine;
    public List<TrainEngine> btrains;

    public GameObject stopLine;
    public GameObject activeStopLine;

    /// <summary>
    /// Cumulative route distance used by GetDistance; it is only added to, never reset here.
    /// </summary>
    private float summ;
    private int trainNumber;
    private int locationNumber;

    [HideInInspector]
    public GameObject playerParent;

    public void StartOut()
    {
        Load();
        InitTrain();
    }

    private void Update()
    {
    }

    public void Load()
    {
        trainNumber = GameManager.Instance.saver.trainIndex;
        
        // Two trains share each cabin sprite, capped at the last one: train 5 gives index 2, and
        // with only two sprites that becomes index 1.
        CanvasManager.Instance.cabin.sprite = CanvasManager.Instance.cabinSprites[(trainNumber / 2) >= CanvasManager.Instance.cabinSprites.Length ? CanvasManager.Instance.cabinSprites.Length - 1 : (trainNumber / 2)];
        
        locationNumber = GameManager.Instance.saver.locationIndex;
    }

    public void IntanceStopLine()
    {
        // Needs at least currentIndex + 41 waypoints; the line sits at waypoint +35 but is
        // parented to waypoint +40.
        activeStopLine = Instantiate(stopLine, trainStart.path[trainStart.currentIndex + 35].position, Quaternion.identity, trainStart.path[trainStart.currentIndex + 40]);
        activeStopLine.transform.localEulerAngles = new Vector3(-90, 0, 0);
    }
    public void DeactivateStopline()
    {
        if (activeStopLine != null)
        {
            Destroy(activeStopLine);
        }
    }

    public void InitTrain()
    {
        trainsEngine = new List<TrainEngine>();
        endTrainsList = new List<Transform>();

        if (playerParent == null)
        {
            playerParent = new GameObject("PlayerParent");
        }

        // Runs carriageCount + 1 times: with 3 carriages, iteration 0 builds the head and
        // iterations 1 to 3 build carriages.
        for (int i = 0; i < TrainStastController.Instance.stats.carriageCount + 1f; i++)
        {
            GameObject bonusTrain = Instantiate(bonusTrainPrefab, playerParent.transform);
            
            // btrains is appended to without being cleared, so its last element is always the
            // bonus train spawned in this iteration.
            btrains.Add(bonusTrain.GetComponent<TrainEngine>());

            if (endTrainsList.Count < 1)
            {
                GameObject head = Instantiate(trainPrefab[trainNumber].gameObject, playerParent.transform);

                // The saved start point is kept as startIndex, the path is rotated to begin there,
                // and currentIndex becomes 0 because the rotated path now starts at that waypoint.
                trainStart.currentIndex = GameManager.Instance.saver.startPoint;
                trainStart.SetPath(true, true);
                trainStart.startIndex = trainStart.currentIndex;
                trainStart.path = Helper.SetNewStartPoint(trainStart.pathCurrentParent.path.ToArray(), trainStart.currentIndex);
                trainStart.currentIndex = 0;
                // Rebuilds trainStart.path through WaypointCircuit before the engine is
                // initialised.
                SetPath();

                trainStart.Init();

                Carriedge cr = head.GetComponent<Carriedge>();
                cr.startTrain.position = trainStart.transform.position;
                cr.startTrain.rotation = trainStart.transform.rotation;
                cr.bigObstacleStart.gameObject.SetActive(true);
                cr.bigObstacleEnd.gameObject.SetActive(false);
                cr.Init();
                // Places the end marker at the running route distance, then moves it under
                // playerParent.
                cr.endTraind.position = GetDistance(cr.startTrain.position, cr.endTraind.position, i + 1, true);
                cr.endTraind.parent = playerParent.transform;
                cr.isSpawnPeople = false;
                
                trainStart.carriedge = cr.startTrain.gameObject;
                trainStart.endtrain = bonusTrain;

                endTrainsList.Add(cr.endTraind);

                btrains[btrains.Count-1].transform.position = cr.endTraind.position;
                btrains[btrains.Count-1].path = trainStart.path;
                btrains[btrains.Count-1].pathCurrentParent = trainStart.pathCurrentParent;
                btrains[btrains.Count-1].startIndex = trainStart.currentIndex;
                
                // The head prefab's own TrainEngine child is destroyed, leaving trainStart as the
                // head's engine.
                Destroy(head.GetComponentInChildren<TrainEngine>().gameObject);
            }
            else
            {
                GameObject carriage = Instantiate(carriedgePrefab[trainNumber].gameObject, playerParent.transform);
                trainsEngine.Add(carriage.GetComponentInChildren<TrainEngine>());
                trainsEngine[trainsEngine.Count - 1].transform.parent = playerParent.transform;
                trainsEngine[trainsEngine.Count - 1].pathCurrentParent = trainStart.pathCurrentParent;
                trainsEngine[trainsEngine.Count - 1].path = trainStart.path;
                // Each carriage's engine starts at the previous unit's end marker, so units line
                // up end to end.
                trainsEngine[trainsEngine.Count - 1].transform.position = endTrainsList[endTrainsList.Count - 1].transform.position;
                trainsEngine[trainsEngine.Count - 1].transform.rotation = endTrainsList[endTrainsList.Count - 1].transform.rotation;
                trainsEngine[trainsEngine.Count - 1].startIndex = trainStart.currentIndex;

                Carriedge cr = carriage.GetComponent<Carriedge>();
                cr.startTrain.position = trainsEngine[trainsEngine.Count - 1].transform.position;
                cr.startTrain.rotation = trainsEngine[trainsEngine.Count - 1].transform.rotation;
                cr.Init();
                cr.endTraind.position = GetDistance(cr.startTrain.position, cr.endTraind.position, i + 1, true);
                cr.endTraind.parent = playerParent.transform;
                cr.bigObstacleStart.gameObject.SetActive(false);
                cr.bigObstacleEnd.gameObject.SetActive(false);
                cr.isSpawnPeople = false;

                trainsEngine[trainsEngine.Count - 1].carriedge = cr.startTrain.gameObject;
                trainsEngine[trainsEngine.Count - 1].endtrain = bonusTrain;

                endTrainsList.Add(cr.endTraind);

                btrains[btrains.Count - 1].gameObject.transform.position = cr.endTraind.position;
                btrains[btrains.Count - 1].path = trainStart.path;
                btrains[btrains.Count - 1].pathCurrentParent = trainStart.pathCurrentParent;
                btrains[btrains.Count - 1].startIndex = trainStart.currentIndex;

                // Only the last carriage shows the end obstacle; only the head shows the start
                // obstacle.
                if (i == TrainStastController.Instance.stats.carriageCount)
                {
                    cr.bigObstacleStart.gameObject.SetActive(false);
                    cr.bigObstacleEnd.gameObject.SetActive(true);
                }
            }
        }
        // Runs after every unit exists, so each engine's index is matched against the final path.
        DetectStartIndex();

        TrainContol.Instance.FindAnimators();
    }

    public void SetPath()
    {
        // Appends the path to the waypoint list from last point to first, without clearing the
        // list first.
        for (int i = trainStart.path.Length - 1; i > -1; i--)
        {
            WaypointCircuit.Instance.waypointList.items.Add(trainStart.path[i]);
        }
        trainStart.path = WaypointCircuit.Instance.GetNewPath(true).ToArray();
        trainStart.path = Helper.SetBackward(trainStart.path);
        Helper.SetLookAt(trainStart.path, true, true);
    }

    public void DetectStartIndex()
    {
        // The list is refilled with the final path in order and the cache rebuilt before any
        // position lookup.
        WaypointCircuit.Instance.waypointList.items.Clear();
        WaypointCircuit.Instance.waypointList.items.AddRange(trainStart.path);
        WaypointCircuit.Instance.CachePositionsAndDistances();

        for (int i = 0; i < trainsEngine.Count; i++)
        {
            // The second argument grows with the unit: 2, 4, 6 for the first three.
            trainsEngine[i].currentIndex = WaypointCircuit.Instance.GetSoClosePosition(trainsEngine[i].transform.position, 2 * (i + 1));
        }

        for (int i = 0; i < btrains.Count; i++)
        {
            btrains[i].currentIndex = WaypointCircuit.Instance.GetSoClosePosition(btrains[i].transform.position, 2 * (i + 1));
        }
    }

    /// <summary>
    /// Linear scan from index i to the end for the nearest waypoint; earlier points are ignored and
    /// ties keep the lower index, e.g. distances 5, 3, 3 from i give i + 1.
    /// </summary>
    public int FindSoClosePoint(int i, Vector3 position)
    {
        float minDistance = (WaypointCircuit.Instance.waypointList.items[i].position - position).magnitude;
        for (int j = i + 1; j < WaypointCircuit.Instance.waypointList.items.Count; j++)
        {
            float distance = (WaypointCircuit.Instance.waypointList.items[j].position - position).magnitude;
            if (minDistance > distance)
            {
                minDistance = distance;
                i = j;
            }
        }
        return i;
    }

    public Vector3 GetDistance(Vector3 start, Vector3 end, int i, bool isUseSpline)
    {
        // Adds this unit's length to the running total and returns the route point at that total:
        // lengths 10, 8, 8 give points at 10, 18 and 26.
        summ += (end - start).magnitude;
        if(isUseSpline)
      return WaypointCircuit.Instance.GetRoutePosition(summ);
        else return endTrainsList[endTrainsList.Count - 1].transform.position - trainStart.transform.forward * (end - start).magnitude;
    }
}
