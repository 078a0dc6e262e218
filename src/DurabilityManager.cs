using UnityEngine;

/// <summary>
/// Settings for the train's wear on curves.
/// </summary>
public class DurabilityManager : MonoBehaviour
{
    /// <summary>
    /// How many waypoints ahead TrainEngine measures the curve angle.
    /// </summary>
    public int angleCheckDelay;
}
