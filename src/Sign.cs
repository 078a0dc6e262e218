/*
 * Serializable record of a level and five integer values.
 */
using UnityEngine;

[System.Serializable]
public class Sign
{
    public int level;

    public int signA;
    public int signB;
    public int signC;
    public int signD;
    public int signE;
}
