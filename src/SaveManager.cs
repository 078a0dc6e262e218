/*
 * Lazily found holder of the save data, which it reads from and writes to campain.xml in the
 * persistent data path.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

[System.Serializable]
public class SaveManager : MonoBehaviour
{
    private static SaveManager _instance;

    public static SaveManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<SaveManager>();
            }

            return _instance;
        }
    }

    public SaveContainer saveData;

    public void LoadData()
    {
        try
        {
            saveData = SaveContainer.Load(Path.Combine(Application.persistentDataPath, "campain.xml"));
        }
        catch
        {
            // On any load failure the existing saveData stays; if it has no cells and a
            // ShopManager exists, the shop's saver writes a file.
            if (saveData.campainSaver.Length < 1)
            {
                if (ShopManager.Instance)
                {
                    ShopManager.Instance.saver.SaveFile();
                }
            }
        }
    }

    public void SaveData()
    {
        saveData.Save(Path.Combine(Application.persistentDataPath, "campain.xml"));
    }

    public void Start()
    {
    }
}
