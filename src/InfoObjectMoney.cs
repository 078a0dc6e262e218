/*
 * Popup variant showing money, XP and durability amounts, hiding each label whose value is zero;
 * Start is overridden to do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoObjectMoney : InfoObject
{
    public Text moneyText;
    public Text xpText;
    public Text durabilityText;

    public override void Start()
    {
        
    }

    public void Init(int money, int xp, int durability)
    {
        // Only zero hides a label: Init(50, 0, -3) shows 50 and -3 and hides the XP text.
        if (money == 0)
        {
            moneyText.gameObject.SetActive(false);
        }
        else
        {
            moneyText.gameObject.SetActive(true);
            moneyText.text = money.ToString();
        }

        if (xp == 0)
        {
            xpText.gameObject.SetActive(false);
        }
        else
        {
            xpText.gameObject.SetActive(true);
            xpText.text = xp.ToString();
        }

        if (durability == 0)
        {
            durabilityText.gameObject.SetActive(false);
        }
        else
        {
            durabilityText.gameObject.SetActive(true);
            durabilityText.text = durability.ToString();
        }
    }
}
