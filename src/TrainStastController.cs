/*
 * Holds the train's configured limits in TrainStast and its live readings in TrainCurrentStatus,
 * reached through a singleton that is found on first use. The capacity and durability setters
 * clamp values between 0 and the configured maximum. They read those maximums through
 * TrainStastController.Instance, so the controller and its stats must exist before either property
 * is assigned.
 */
using UnityEngine;

[System.Serializable]
public class TrainStast
{
    public float speedMax;

    public float acceleration;

    public float brakepower;

    public float totalCapacity;

    public float carriageCount;

    public float durability;

    public float mapCorrection;

}

[System.Serializable]
public class TrainCurrentStatus
{
    public float angle;

    public float speed;

    private float Capacity;
    public float capacity
    {
        get { return Capacity; }
        set
        {
            Capacity = value;

            // For example, with totalCapacity 100, setting 120 stores 100 and setting -5 stores 0.
            if (value < 0)
            {
                Capacity = 0;
            }
            if (value  > TrainStastController.Instance.stats.totalCapacity)
            {
                Capacity = TrainStastController.Instance.stats.totalCapacity;
            }
        }
    }
    private float Durability;
    public float durability
    {
        get { return Durability; }
        set
        {
            Durability = value;
            if (value < 0)
            {
                Durability = 0;
            }
            if (value > TrainStastController.Instance.stats.durability)
            {
                Durability = TrainStastController.Instance.stats.durability;
            }
        }
    }

    public bool isDoor;  
}

public class TrainStastController : MonoBehaviour {

    private static TrainStastController _instance;

    public static TrainStastController Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found in the scene on first access and cached. The result stays null if no such
                // object exists.
                _instance = FindObjectOfType<TrainStastController>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start () {
        SetStartStatusValue();
	}
	
	// Update is called once per frame
	void Update () {
 
    }
    public void SetStartStatusValue()
    {
        // A new status object replaces the old one and starts with full durability and empty
        // capacity.
        status = new TrainCurrentStatus();
        status.speed = 0;
        status.isDoor = false;
        status.durability = stats.durability;
        status.capacity = 0;
    }

    public TrainStast stats;

    public TrainCurrentStatus status;

    public float askDistance;

    public bool CheckCapacity()
    {
        // Returns true only while capacity is strictly below the maximum, so a full train returns
        // false.
        return status.capacity < stats.totalCapacity;
    }
}
