using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Driving controls: the accelerator and brake values TrainEngine reads, and the AskUI choice.
/// </summary>
public class TrainContol : MonoBehaviour
{
    private static TrainContol _instance;
    public static TrainContol Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrainContol>();
            }

            return _instance;
        }
    }

    public float currentSliderValueAccel;
    public float brakeValue;
    public float speedValue;
    public DurabilityManager durabilityManager;
    public List<Animator> animators;

    /// <summary>
    /// Collects the Animators under the spawned train.
    /// </summary>
    public void FindAnimators()
    {
        animators = new List<Animator>(InstanceManager.Instance.playerParent.GetComponentsInChildren<Animator>());
    }

    /// <summary>
    /// Accelerator slider: value 0..1 sets the target speed as a share of speedMax.
    /// </summary>
    public void ChangeAccel(float value)
    {
        currentSliderValueAccel = value;
        speedValue = value * TrainStastController.Instance.stats.speedMax;
    }

    /// <summary>
    /// Brake slider: value 0..1 as a share of brakepower.
    /// </summary>
    public void ChangeBrake(float value)
    {
        brakeValue = value * TrainStastController.Instance.stats.brakepower;
    }

    /// <summary>
    /// Records the switch choice on the head, every carriage and every bonus train, then hides
    /// AskUI. One choice per fork, taken only while the head is still before it.
    /// </summary>
    public void MakeChoise(bool isRight)
    {
        if (!InstanceManager.Instance.trainStart.isNeedSwitch || InstanceManager.Instance.trainStart.playerChoises.Count > 0)
        {
            return;
        }
        InstanceManager.Instance.trainStart.playerChoises.Add(isRight);
        foreach (TrainEngine engine in InstanceManager.Instance.trainsEngine)
        {
            engine.playerChoises.Add(isRight);
        }
        foreach (TrainEngine engine in InstanceManager.Instance.btrains)
        {
            engine.playerChoises.Add(isRight);
        }
        CanvasManager.Instance.SetScreenByName("AskUI", false, false);
    }
}
