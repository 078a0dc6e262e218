/*
 * Serializable shop entry: cost, an integer ownership field, the level needed, and six
 * characteristic slots each with an id, name, minimum and maximum; CanvasManagerShop compares
 * money with cost.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemStats
{
    public string name;
    public float cost;

    public int isOwn;
    public int lvlNeed;

    public string idCh1;
    public string ch1Name;
    public int ch1Min;
    public int ch1Max;

    public string idCh2;
    public string ch2Name;
    public int ch2Min;
    public int ch2Max;

    public string idCh3;
    public string ch3Name;
    public int ch3Min;
    public int ch3Max;

    public string idCh4;
    public string ch4Name;
    public int ch4Min;
    public int ch4Max;

    public string idCh5;
    public string ch5Name;
    public int ch5Min;
    public int ch5Max;

    public string idCh6;
    public string ch6Name;
    public int ch6Min;
    public int ch6Max;
}
