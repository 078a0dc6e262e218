/*
 * Scene component carrying a name string.
 */
using UnityEngine;

[System.Serializable]
public class ScreenUI : MonoBehaviour
{
    public string name;

    public ScreenUI()
    {

    }
}
