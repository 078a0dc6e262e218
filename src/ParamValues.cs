/*
 * Serializable per-level values for speed, acceleration, brakes, carriages and capacity.
 */
using UnityEngine;

[System.Serializable]
public class ParamValues
{
    public int level;
    public float speed;
    public float acceleration;
    public float breaks;

    public int carriedge;
    public int capacity;
}
