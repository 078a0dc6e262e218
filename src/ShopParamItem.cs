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
        Upgrade(param, c => c.trainCost);
    }

    /// <summary>
    /// Raises p by one level of the current item when it is below its max and the player can pay
    /// the price that cost reads from the level's row; the level is saved and the shop refreshed.
    /// At the max only the denied sound plays; when money is short the no-money window opens.
    /// Shared by parameter rows and carriage slots.
    /// </summary>
    public static void Upgrade(ParametrsStats p, System.Func<CapacityValues, int> cost)
    {
        if (p.lvlUp >= p.maxLvlUp)
        {
            AudioManager.Instance.DeniedSound();
            return;
        }
        int price = cost(ShopManager.Instance.capacityStats[p.lvlUp]);
        if (GameManager.money >= price)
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
