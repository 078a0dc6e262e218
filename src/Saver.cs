using UnityEngine;

/// <summary>
/// Asset shared by the shop and game scenes: the loaded tables and the player's choices.
/// </summary>
public class Saver : ScriptableObject
{
    public int[][] sign;
    public Sign[] signOriginal;
    public ParamValues[] paramValues;
    public ParametrsStats[] paramStats;
    public CapacityValues[] capacityStats;
    public ShopItemStats[] loadStats;
    public int trainIndex;
    public ShopTrainObj selectedTrain;
    public int locationIndex;
    public int startPoint;

    /// <summary>
    /// Copies the tables into the first save cell, creating it when there is none. Writing the
    /// file is left to SaveManager.SaveData.
    /// </summary>
    public void SaveFile()
    {
        SaveContainer data = SaveManager.Instance.saveData;
        if (data.campainSaver == null || data.campainSaver.Length < 1)
        {
            data.campainSaver = new SaveCell[] { new SaveCell() };
        }
        SaveCell cell = data.campainSaver[0];
        cell.paramValues = paramValues;
        cell.signOriginal = signOriginal;
        cell.loadStats = loadStats;
        cell.capacityStats = capacityStats;
        cell.paramStats = paramStats;
    }
}
