using UnityEngine;

/// <summary>
/// Wagon or cab prefab with markers at its front (startTrain) and back (endTraind), and the big
/// obstacles shown at the head and tail of the whole train.
/// </summary>
public class Carriedge : MonoBehaviour
{
    public Transform startTrain;
    public Transform endTraind;
    public GameObject bigObstacleStart;
    public GameObject bigObstacleEnd;
    public bool isSpawnPeople;

    private float length;

    void Awake()
    {
        length = Vector3.Distance(startTrain.position, endTraind.position);
    }

    /// <summary>
    /// Puts the end marker one carriage length behind startTrain, facing the same way.
    /// </summary>
    public void Init()
    {
        endTraind.position = startTrain.position - startTrain.forward * length;
        endTraind.rotation = startTrain.rotation;
    }
}
