using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shop train: its stats, its upgradable parameters and the preview prefab. Parameter levels
/// are kept in PlayerPrefs per item index.
/// </summary>
[System.Serializable]
public class ShopTrainObj
{
    public TrainShopItem objStats;
    public List<ParametrsStats> paramStats;
    public GameObject obj;

    [System.NonSerialized]
    private int index;

    public ParametrsStats GetParamById(string id)
    {
        return paramStats.Find(p => p.id == id);
    }

    public ParametrsStats GetParamByName(string name)
    {
        return paramStats.Find(p => p.nameParam == name);
    }

    /// <summary>
    /// Remembers the item index i, then reads each parameter's level back from PlayerPrefs;
    /// a parameter never saved starts at its minLvl.
    /// </summary>
    public void LoadAllStats(int i)
    {
        index = i;
        foreach (ParametrsStats p in paramStats)
        {
            LoadParam(p);
        }
    }

    public void SaveParam(ParametrsStats p)
    {
        PlayerPrefs.SetInt(Key(p), p.lvlUp);
    }

    /// <summary>
    /// Adds a "Train{k}" parameter for each carriage the current Count level allows that has none
    /// yet. Its levels go up to the last capacity price row.
    /// </summary>
    public void InitCapacity()
    {
        for (int k = 0; k < ShopManager.Instance.paramValues[GetParamById("Count").lvlUp].carriedge; k++)
        {
            if (GetParamById("Train" + k) == null)
            {
                ParametrsStats p = ShopManager.Instance.InitNewParams("Train" + k, "Train" + k, 0, ShopManager.Instance.capacityStats.Length - 1);
                LoadParam(p);
                paramStats.Add(p);
            }
        }
    }

    private void LoadParam(ParametrsStats p)
    {
        p.lvlUp = PlayerPrefs.GetInt(Key(p), p.minLvl);
    }

    private string Key(ParametrsStats p)
    {
        return "Item" + index + "Param" + p.id;
    }
}
