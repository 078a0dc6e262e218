/*
 * One save slot holding arrays of parameter, sign, shop, capacity and parameter-stat records plus
 * a list of language strings.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveCell
{
    public ParamValues[] paramValues;
    public Sign[] signOriginal;
    public ShopItemStats[] loadStats;
    public CapacityValues[] capacityStats;
    public ParametrsStats[] paramStats;
    public List<string> languages;
}
