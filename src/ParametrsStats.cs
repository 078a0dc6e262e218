/// <summary>
/// One upgradable train parameter: its id, display name, level range and current level. Saved
/// inside SaveCell.paramStats.
/// </summary>
[System.Serializable]
public class ParametrsStats
{
    public string id;
    public string nameParam;
    public int minLvl;
    public int maxLvlUp;
    public int lvlUp;
}
