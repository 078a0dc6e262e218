using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Driving screen UI: the cabin picture, the signal indicator and the named screens.
/// </summary>
public class CanvasManager : MonoBehaviour
{
    private static CanvasManager _instance;
    public static CanvasManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CanvasManager>();
            }

            return _instance;
        }
    }

    public Image cabin;
    public Sprite[] cabinSprites;
    public Image semaforImage;
    public Sprite semaforGreen;
    public Sprite semaforRed;
    public List<ScreenUI> screens;

    /// <summary>
    /// Shows or hides the screens with this name; with isHideOther every other screen is hidden.
    /// </summary>
    public void SetScreenByName(string name, bool isOn, bool isHideOther)
    {
        foreach (ScreenUI screen in screens)
        {
            if (screen.name == name)
            {
                screen.gameObject.SetActive(isOn);
            }
            else if (isHideOther)
            {
                screen.gameObject.SetActive(false);
            }
        }
    }
}
