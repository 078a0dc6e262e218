/*
 * Serializable record pairing a level with a train cost and capacity cost.
 */
using UnityEngine;

[System.Serializable]
public class CapacityValues
{
    public int lvl;
    public int trainCost;
    public int capacityCost;
}
