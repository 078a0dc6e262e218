using UnityEngine;

/// <summary>
/// Trigger that turns its objects on when the train passes.
/// </summary>
public class Activator : MonoBehaviour
{
    public GameObject[] objects;

    public void Interract()
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(true);
        }
    }
}
