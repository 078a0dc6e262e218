/*
 * Serializable pair of a level and its cost.
 */
using UnityEngine;

[System.Serializable]
public class ParamStats
{
    public int lvl;
    public int cost;
}
