using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop row that shows one train parameter's name and level and upgrades it on click.
/// </summary>
public class ShopParamItem : MonoBehaviour
{
    public Text nameText;
    public Text lvlText;
    public ParametrsStats param;

    public void Init(ParametrsStats p)
    {
        param = p;
        nameText.text = p.nameParam;
        lvlText.text = p.lvlUp + "/" + p.maxLvlUp;
    }

    public void UpgradeParam()
    {
        if (param.lvlUp < param.maxLvlUp)
        {
            Upgrade(param, ShopManager.Instance.capacityStats[param.lvlUp].trainCost);
        }
        else
        {
            AudioManager.Instance.DeniedSound();
        }
    }

    /// <summary>
    /// Raises p by one level of the current item when it is below its max and the player can pay
    /// price; the level is saved and the shop refreshed. Otherwise the no-money window opens.
    /// Shared by parameter rows and carriage slots.
    /// </summary>
    public static void Upgrade(ParametrsStats p, int price)
    {
        if (p.lvlUp < p.maxLvlUp && GameManager.money >= price)
        {
            GameManager.money -= price;
            p.lvlUp++;
            ShopManager.Instance.items[ShopManager.currentItemIndex].SaveParam(p);
            ShopManager.Instance.CheckByCarriedge(p.id);
            ShopManager.Instance.InitParametrs(ShopManager.currentItemIndex);
            CanvasManagerShop.Instance.UpdateScore();
            AudioManager.Instance.ApplySound();
        }
        else
        {
            NoMoneyWindow.Instance.OpenWindow(price);
            AudioManager.Instance.DeniedSound();
        }
    }
}
