using UnityEngine;

/// <summary>
/// Speed-limit sign trigger.
/// </summary>
public class SpeedLimit : MonoBehaviour
{
    public float speedLimit;

    /// <summary>
    /// Records a "SpeedLimit" event: true when the train passes faster than speedLimit.
    /// </summary>
    public void Interact(Transform[] path, int currentIndex)
    {
        GameManager.Instance.GetEvent("SpeedLimit").AddBool(TrainStastController.Instance.status.speed > speedLimit, GetType().Name);
    }
}
