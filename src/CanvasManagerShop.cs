/*
 * Drives the shop and main-menu canvas: Start shows the loading preview, hides both menus and
 * fills the progress bar one segment every half second, while the other methods push values from
 * GameManager and ShopManager into texts, the XP bar and the buy button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class CanvasManagerShop : MonoBehaviour
{
    private static CanvasManagerShop _instance;
    public static CanvasManagerShop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CanvasManagerShop>();
            }

            return _instance;
        }
    }

    public Text nameTrain;
    public Text[] scoreText;
    public Text[] xpText;
    public Image xpBar;
    public Text trainCost;
    public Text trainLvl;
    public Image btnBuy;
    public GameObject btnNext;
    public GameObject btnTrain;
    public GameObject btnCoach;
    public GameObject screenTrain;
    public GameObject screenCoach;
    public List<Image> barsElement;
    public GameObject LoadingPrev;
    public Color activeColor;

    public GameObject mainMenu;
    public GameObject shopMenu;

    public bool isLoading;
    public GameObject[] cheatBtns;

    public Sprite canBuy;
    public Sprite canNotBuy;
    public Sprite selectButtonOn;
    public Sprite selectButtonOff;
    public Image parametersButtonTrain;
    public Image parametersButtonCoach;


    private void Start()
    {
        LoadingPrev.SetActive(true);
        shopMenu.SetActive(false);
        mainMenu.SetActive(false);
        // Segments light in order: with four bars, index 0 at once, then 1, 2 and 3 at half-second
        // steps.
        StartCoroutine(UpdateBarNum(0));
    }

    private void Update()
    {
    }

    public void UpdateCheatBtns()
    {
        for (int i = 0; i < cheatBtns.Length; i++)
        {
            cheatBtns[i].SetActive(false);
        }
    }

    public void UpdateBar(int k)
    {
        // Colours the first k segments, capped by the list size; UpdateBar(3) colours indices 0 to
        // 2 and k of 0 or less colours none.
        for (int i = 0; i < k && i < barsElement.Count; i++)
        {
            barsElement[i].color = activeColor;
        }
    }

    /// <summary>
    /// Each step colours one segment, waits, then starts a new coroutine for the next; after the
    /// last it stops every coroutine on this component. barsElement needs at least one entry.
    /// </summary>
    private IEnumerator UpdateBarNum(int k)
    {
        barsElement[k].color = activeColor;
        yield return new WaitForSeconds(0.5f);
        if (k+1 >= barsElement.Count)
        {
            StopAllCoroutines();
        }
        else
        {
            StartCoroutine(UpdateBarNum(k + 1));
        }
    }

    public void UpdateScore()
    {
        foreach (Text item in scoreText)
        {
            item.text = GameManager.money.ToString();
        }

        // When CheckLoadFromGD is true, the selection is reset to the first shop item.
        if (ShopManager.Instance.CheckLoadFromGD())
        {
            ShopManager.Instance.ChangeCurrentItem(0);
        }
    }

    public void UpdateXP()
    {
        UpdateXpStatus(GameManager.xp, GameManager.lvl, GameManager.currentLvlCup);
    }

    public void UpdateXpStatus(float currentXp, int lvl, float currentCup)
    {
        // Fill is XP over the level threshold, e.g. 30 / 120 gives 0.25.
        xpBar.fillAmount = currentXp / currentCup;
        foreach (Text item in xpText)
        {
            item.text = string.Format("LEVEL {0}", lvl);
        }
    }

    public void UpdateTrainCost(float value, bool isLvlOk)
    {
        if (isLvlOk)
        {
            trainCost.text = value.ToString();
            trainCost.gameObject.SetActive(true);
            trainLvl.gameObject.SetActive(false);
            // The sprite compares money with the current shop item's cost, not with value.
            if (GameManager.money >= ShopManager.Instance.items[ShopManager.currentItemIndex].objStats.cost)
            {
                btnBuy.sprite = canBuy;
            }
            else
            {
                btnBuy.sprite = canNotBuy;
            }
        }
        else
        {
            // Here value is the level needed, and the buy button always shows as unavailable.
            trainLvl.text = "Requires lvl " + value.ToString();
            trainCost.gameObject.SetActive(false);
            trainLvl.gameObject.SetActive(true);
            btnBuy.sprite = canNotBuy;
        }
    }

    public void UpdateNameTrain(string nameT)
    {
        nameTrain.text = nameT;
    }

    public void UpdatePlayBtn(bool isOn)
    {
        // The next button is always shown; the buy button is hidden when isOn is true.
        btnNext.SetActive(true);
        btnBuy.gameObject.SetActive(!isOn);
    }

    public void OpenTrainPage()
    {
        // The coach button gets the selected sprite here; OpenCoachPage gives it to the train
        // button.
        parametersButtonCoach.sprite = selectButtonOn;
        parametersButtonTrain.sprite = selectButtonOff;
    }

    public void OpenCoachPage()
    {
        parametersButtonTrain.sprite = selectButtonOn;
        parametersButtonCoach.sprite = selectButtonOff;
    }
}
