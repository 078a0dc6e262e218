/*
 * Serializable named money, XP and durability reward; GetReward returns itself only on an exact,
 * case-sensitive name match and null otherwise.
 */
using UnityEngine;

[System.Serializable]
public class RewardInfo
{
    [SerializeField]
    public string name;

    public float valueMoney;
    public float valueXp;
    public float valueDurability;

    public RewardInfo()
    {

    }

    public RewardInfo GetReward(string nameT)
    {
        if (nameT == name)
            return this;
        return null;
    }
}
