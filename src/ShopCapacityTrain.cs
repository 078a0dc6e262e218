using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop slot for one carriage's capacity level. A locked slot shows only its lock mark and
/// ignores clicks.
/// </summary>
public class ShopCapacityTrain : MonoBehaviour
{
    public Text lvlText;
    public GameObject lockedMark;
    public ParametrsStats param;
    public bool locked;

    public void Init(ParametrsStats p, bool isLocked)
    {
        param = p;
        locked = isLocked;
        lockedMark.SetActive(locked);
        lvlText.gameObject.SetActive(!locked);
        lvlText.text = p.lvlUp + "/" + p.maxLvlUp;
    }

    public void UpgradeCapacity()
    {
        if (!locked)
        {
            ShopParamItem.Upgrade(param, c => c.capacityCost);
        }
    }
}
