/*
 * Drives one train unit along waypoint transforms owned by PathParent objects and picks which
 * PathParent to follow at junctions. On each fixed step while the game is not paused, CheckWp
 * advances the waypoint index and calls ChangePath at the end of a path, Rotate and Move steer
 * toward the current waypoint, and CheckSwitch may open the AskUI screen. CheckNeedSwitch fills
 * nextParent with joining paths, CheckDirection sorts them into leftPath and rightPath, and
 * GetLeftOrRight picks one of those from the first entry of playerChoises. The main engine takes
 * its speed from TrainContol and TrainStastController, and other units copy the speed of
 * InstanceManager's trainStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainEngine : MonoBehaviour {

    /// <summary>
    /// The waypoints being followed, indexed by currentIndex. Rotate, CheckWp and Move return early
    /// while this is null or empty.
    /// </summary>
    public Transform[] path;
    public PathParent pathCurrentParent;
    public PathParent prevPathCurrentParent;
    public List<PathParent> nextParent;

    public int currentIndex;

    public float speed;
    public float rotSpeed;
    [HideInInspector]
    float distance;
    [HideInInspector]
    float currentAccel;
    [HideInInspector]
    public GameObject carriedge;
    [HideInInspector]
    public GameObject endtrain;

    public bool isEngine;
    public bool isMainEngine;

    [HideInInspector]
    public bool isNeedSwitch;
    public PathParent leftPath;
    public PathParent rightPath;

    /// <summary>
    /// A queue of junction choices, where false means leftPath and true means rightPath. ChangePath
    /// consumes the first entry, and CheckWp adds false if the queue is empty.
    /// </summary>
    [HideInInspector]
    public List<bool> playerChoises;

    [HideInInspector]
    public bool isMakeChoise;

    /// <summary>
    /// An offset subtracted from currentIndex in CheckWp's end-of-path test.
    /// </summary>
    [HideInInspector]
    public int startIndex;

    /// <summary>
    /// Distance within which a waypoint counts as reached, so the index moves on.
    /// </summary>
    public float epsDistance = 2.0f;

    public GameObject obstRight;
    public GameObject obstLeft;

    private void Start()
    {
        isNeedSwitch = CheckNeedSwitch();

        CheckDirection();

    }

    public void Init()
    {
        isNeedSwitch = CheckNeedSwitch();

        CheckDirection();

        transform.position = path[currentIndex].position;
        transform.rotation = path[currentIndex].rotation;
    }

    private void FixedUpdate()
    {
        if (Time.timeScale > 0)
        {
            CheckWp();

            Rotate();

            Move();

            if (isNeedSwitch)
            {
                CheckSwitch();
            }
        }
    }

    public void Rotate()
    {
        if (path == null || path.Length < 1) { return; }
        transform.rotation = Quaternion.Lerp(transform.rotation, path[currentIndex].rotation, Time.deltaTime * rotSpeed);
    }

    public void CheckWp()
    {
        if (path == null || path.Length < 1) { return; }
        distance = (transform.position - path[currentIndex].position).magnitude;
        if (distance < epsDistance)
        {
            currentIndex += 1;
        }

        // The end of the path is reached when the index, counted from startIndex, has passed the
        // last waypoint, or when the unit is within 1 unit of the last waypoint.
        if (currentIndex-startIndex > path.Length - 1 || (transform.position - path[path.Length - 1].transform.position).magnitude < 1.0f)
        {
            // Paths change only after the trainStart engine has set isMakeChoise. With no choice
            // queued, false selects leftPath, which CheckDirection fills even when there is only
            // one continuation.
            if (isNeedSwitch && InstanceManager.Instance.trainStart.isMakeChoise)
            {
                if (playerChoises.Count < 1)
                {
                    playerChoises.Add(false);
                }
                ChangePath();
            }

            if(currentIndex > 5)
            {
                currentIndex = 0;
            }
        }
        else if (currentIndex < 0)
        {
            currentIndex = path.Length - 1;
        }
    }

    public void Move()
    {

        if (path == null || path.Length < 1) { return; }

        // Below 0.1 on the acceleration slider a fixed 0.3 is used. The brake value is then
        // subtracted, and a result of zero or less makes the target speed 0.
        float resultAccel = TrainContol.Instance.currentSliderValueAccel < 0.1f
            ? 0.3f : TrainStastController.Instance.stats.acceleration;

       currentAccel = resultAccel - TrainContol.Instance.brakeValue;

       float checkspeed = currentAccel <= 0 ? 0 : TrainContol.Instance.speedValue;

        if (isMainEngine)
        {
        // Speed eases toward the target, and the brake value adds to the rate only while slowing
        // down. For example, acceleration 0.3 with no brake and a 0.02 s step gives t = 0.3 * 0.02
        // * 0.06 = 0.00036 of the gap per step.
        speed = Mathf.Lerp(speed, checkspeed , (resultAccel + (speed > checkspeed ? 1:0 )*TrainContol.Instance.brakeValue) *Time.deltaTime*0.001f * 60);
            TrainStastController.Instance.status.speed = speed;

            // The curve angle is measured against the waypoint angleCheckDelay steps ahead,
            // clamped to the last waypoint.
            int nextIndex = currentIndex + TrainContol.Instance.durabilityManager.angleCheckDelay;
            if (nextIndex >= path.Length) { nextIndex = path.Length - 1; }

            TrainStastController.Instance.status.angle = Vector3.Angle(transform.forward, path[nextIndex].transform.forward);

            SndGameManager.Instance.ChangeEngineSound(speed / TrainStastController.Instance.stats.speedMax);
        }
        else
        {
            speed = InstanceManager.Instance.trainStart.speed;
        }

        transform.position = Vector3.MoveTowards(transform.position, path[currentIndex].position, speed * TrainStastController.Instance.stats.mapCorrection * Time.deltaTime);

        if (speed <= 0) { speed = 0; }

        if (isEngine)
        {
            // Keeps the wagon body at the engine's position and turns it to face endtrain.
            carriedge.transform.position = transform.position;
            carriedge.transform.LookAt(endtrain.transform);
        }
    }

    public void SetPath(bool forward, bool circle)
    {
        // GetComponentsInChildren includes the parent's own transform, so that transform becomes
        // path[0].
        path = pathCurrentParent.GetComponentsInChildren<Transform>();
        Helper.SetLookAt(path, forward, circle);
    }

    public void CheckSwitch()
    {
        if (isMainEngine)
        {
            if (nextParent.Count > 1)
            {
                // The question screen opens only when at least two continuations exist, and then
                // either when fewer than askDistance waypoints remain or when the unit is within 5
                // units of the parent's last point.
                if ((path.Length - 1 - currentIndex < TrainStastController.Instance.askDistance) || (transform.position - pathCurrentParent.path[pathCurrentParent.path.Count - 1].position).magnitude < 5.0f)
                {
                    CanvasManager.Instance.SetScreenByName("AskUI", true, false);

                    isMakeChoise = true;
                }
            }
        }

    }

    public void ChangePath()
    {
        // The previous parent is kept so that CheckNeedSwitch does not offer it again as a next
        // path.
        prevPathCurrentParent = pathCurrentParent;
        pathCurrentParent = GetLeftOrRight();
        path = GetLeftOrRight().path.ToArray();
        // This removes index 0, because the first element equal to playerChoises[0] is that
        // element itself.
        playerChoises.Remove(playerChoises[0]);
        if (isMainEngine) { CanvasManager.Instance.SetScreenByName("AskUI", false, false); }
        currentIndex = 0;
        isNeedSwitch = CheckNeedSwitch();

        // Both sides are cleared so that a rightPath from an earlier junction is not reused when
        // the new junction has only one continuation.
        leftPath = null;
        rightPath = null;

        if (isNeedSwitch)
        {
            CheckDirection();
        }
    }

    public bool CheckNeedSwitch()
    {
        PathParent[] objParents = FindObjectsOfType<PathParent>(); 
        nextParent = new List<PathParent>();
        if (objParents.Length > 1)
        {
            foreach (PathParent candidate in objParents)
            {                 
                if (candidate != pathCurrentParent && candidate != prevPathCurrentParent)
                {
                    // A candidate qualifies when the first point GetPath returns for the current
                    // end point lies within 0.5 units of that end point and CheckPath accepts the
                    // candidate's current path. The candidate's path is then replaced by the
                    // GetPath result.
                    if ((candidate.GetPath(pathCurrentParent.path[pathCurrentParent.path.Count-1].position)[0].position - pathCurrentParent.path[pathCurrentParent.path.Count - 1].position).magnitude < 0.5f
                        && CheckPath(candidate.path.ToArray()))
                    {
                        candidate.path = new List<Transform>(candidate.GetPath(pathCurrentParent.path[pathCurrentParent.path.Count - 1].position));
                        nextParent.Add(candidate);
                    }
                                                       
                }

            }           
        }

        return nextParent.Count > 0;
    }

    public bool CheckPath(Transform[] path)
    {
        // Takes the sign of a 2D cross product between the second point's world X,Z position and
        // the right vector of the current path's last point. Only negative values pass, and the
        // array needs at least two points.
        float result = (path[1].position.x * pathCurrentParent.path[pathCurrentParent.path.Count - 1].right.z - path[1].position.z
         * pathCurrentParent.path[pathCurrentParent.path.Count - 1].right.x);

        return result < 0;
    }

    public void CheckDirection()
    {
        if(nextParent.Count > 1)
        {
            List<float> crossRes = new List<float>();
            for(int i =0; i<nextParent.Count; i++)
            {
                // Computes a 2D cross product of each candidate's start direction with the current
                // end direction. For example, with the end facing (0,0,1), a candidate facing +X
                // gives 1*1 - 0*0 = 1 and one facing -X gives -1, so the +X candidate becomes
                // rightPath.
                float result = nextParent[i].path[0].forward.x * pathCurrentParent.path[pathCurrentParent.path.Count-1].forward.z
                   - nextParent[i].path[0].forward.z * pathCurrentParent.path[pathCurrentParent.path.Count - 1].forward.x;
                crossRes.Add(result);
            }
            

            if (nextParent.Count > 1)
            {
            Debug.Log(crossRes[0] + "_" + crossRes[1]);

                // Only the first two candidates are compared, and the one with the larger value
                // goes to rightPath.
                if (crossRes[0] > crossRes[1])
                {
                    rightPath = nextParent[0];
                    leftPath = nextParent[1];
                }
                else
                {
                    rightPath = nextParent[1];
                    leftPath = nextParent[0];
                }
            }
        }
        else if(nextParent.Count > 0)
        {
            // A single continuation goes to leftPath, which matches the default false choice.
            leftPath = nextParent[0];
        }
    }

    public PathParent GetLeftOrRight()
    {
        // Reads the first queued choice, so the list must not be empty.
        if (!playerChoises[0])
        {
            return leftPath;
        }
        else
        {
            return rightPath;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // An Activator takes precedence. Otherwise SpeedLimit and the Bot tag are checked, and
        // traffic lights are handled separately from those two.
        var activator = other.GetComponent<Activator>();

        if (activator != null)
        {
            activator.Interract();
        }
        else
        {
            var speedLimit = other.GetComponent<SpeedLimit>();
            if (speedLimit != null)
            {
            speedLimit.Interact(path, currentIndex);

            }

            else if (other.CompareTag("Bot"))
            {
                BotManager.Instance.DestoyBot();
            }

            var semafor = other.GetComponent<Semafor>();
            var semNear = other.GetComponent<SemaforNear>();

            if(semafor != null)
            {
                semafor.Interact();
            }

            else if(semNear != null)
            {
				// Range(0,100) returns 0 to 99, so the sound plays for 40 of the 100 possible
				// values.
				if (UnityEngine.Random.Range(0,100) < 40)
				{
					SndGameManager.Instance.sndADS.Play();
				}
                semNear.Interact();
            }
        }
    }
}
