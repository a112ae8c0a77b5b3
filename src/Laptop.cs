/*
 * Models the laptop upgrade: the level sets a cost and a coin multiplier by geometric growth, and
 * a coroutine pays half the boosted passive income every 0.5 s once the laptop is owned. curCoef
 * is static, so DataManager and FloatingText read the value from whichever Laptop set it last.
 */
using UnityEngine;
using UnityEngine.UI;

public class Laptop : MonoBehaviour
{   
    public string LaptopName;
    public int level;
    private long curCost;
    public long nextCost;
    public long baseCost = 100;
    public static float curCoef;
    public float nextCoef;
    public float baseCoef = 1.2f;
    public float costPow = 1.5f;
    public float upgradePow = 1.12f;
    public int isUnlocked;    
    public GameObject LaptopImage;
    public Text UpgradeButtonText;    
    public Text costText;
    
    #region AWAKE, START, UPDATE
    void Awake()
    {
        DataManager.Instance.LoadLap(this);
        // Cost at level n is baseCost × costPow^(n-1): level 0 gives 66 after truncation, level 1
        // gives 100.
        curCost = (long)(baseCost * Mathf.Pow(costPow, level - 1));
        // At level 0, before any laptop is bought, income is not boosted.
        curCoef = level == 0 ? 1 : baseCoef * Mathf.Pow(upgradePow, level - 1);
        nextCost = (long)(baseCost * Mathf.Pow(costPow, level));
        // Multiplier at level n is baseCoef × upgradePow^(n-1); with the defaults, level 1 is 1.2
        // and level 2 about 1.344.
        nextCoef = baseCoef * Mathf.Pow(upgradePow, level);
        UpdateUI();
        StartCoroutine(AddLaptopCoinLoop());
    }
    #endregion
      
    public void UpgradeLaptop()
    {
        SoundManager.sounds.PlaySoundButtonClick();

        // Requires both the price and player level 50; the log branches report which one failed,
        // checking the level first.
        if (DataManager.Instance.Coin >= nextCost && DataManager.Instance.Level>=50)
        {
            DataManager.Instance.Coin -= nextCost;
            level++;

            // Promotes the precomputed next values before computing the following level's, so the
            // price paid and the multiplier gained are the ones the UI showed.
            curCost = nextCost;
            curCoef = nextCoef;

            nextCost = (long)(baseCost * Mathf.Pow(costPow, level));
            nextCoef = baseCoef * Mathf.Pow(upgradePow, level);
            
            UpdateUI();
            DataManager.Instance.SaveLap(this);
        }
        else if(DataManager.Instance.Level < 50)
        {
            Debug.Log("Not Enough Level");
        }
        else if(DataManager.Instance.Coin < nextCost)
        {
            Debug.Log("Not Enough Coins");
        }
    }
    #region UpdateUI
    public void UpdateUI()
    {
        // Level 0 means not bought: the image is hidden, and the button offers the purchase with
        // its level-50 requirement.
        if (level == 0)
        {
            LaptopImage.SetActive(false);
            UpgradeButtonText.text = "Buy Laptop";
            costText.text = 
            "Laptop LV " + level + "\n\nLV " + (level+1)
            + " Cost : " + nextCost.ToString("#,0")
            + "\nLV " + (level + 1) + " Coefficiency : " + nextCoef.ToString(".##")
            + "\n(Can Unlock on LV 50)";
        }
        else
        {
            LaptopImage.SetActive(true);
            UpgradeButtonText.text = "Upgrade";
            costText.text = 
            "Laptop LV " + level 
            + "\nCurrent Coefficiency : " + curCoef.ToString(".##") + "\n\nNext\nLV " + (level + 1)
            + " Cost : " + nextCost.ToString("#,0")
            + "\nLV " + (level + 1) + " Coefficiency : " + nextCoef.ToString(".##");
        }

    }
    #endregion
    #region AddLaptopCoinLoop
    /// <summary>
    /// Pays half the boosted per-second income every 0.5 s once the laptop is bought.
    /// </summary>
    private System.Collections.IEnumerator AddLaptopCoinLoop()
    {
        while (true)
        {
            if (level > 0)
            {
                FloatingText.Instance.CreateFloatingText(2);
                // With CoinPerSec 10, CurRamcoef 1 and curCoef 1.2, each half second pays 6,
                // truncated to an int.
                DataManager.Instance.Coin += (int)(DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef * curCoef/2);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    #endregion
}
