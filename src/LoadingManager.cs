/*
 * Lazily found singleton that starts an asynchronous scene load by name and shows the loading
 * panel if one is assigned.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    private static LoadingManager _instance;
    public static LoadingManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LoadingManager>();
            }

            return _instance;
        }
    }

    [SerializeField]
    private GameObject loadingPanel;

    private void OnDestroy()
    {
        // Clearing the cache makes the next Instance access search the scene again.
        _instance = null;
    }

    public void LoadSceneAsync(string name)
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }
    }
}
