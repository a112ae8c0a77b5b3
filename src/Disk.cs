/*
 * Tracks the offline-earnings store: on start it credits coins earned while away, capped by a
 * capacity that grows with the disk stat, and a reward button moves them into the balance. The
 * level mirrors StatusManager.DiskPoint every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Disk : MonoBehaviour
{
    public Text diskDisplayer;

    [HideInInspector]
    public int level;
    public int currentCost;

    /// <summary>
    /// Capacity in seconds of passive income, doubling per level from 512 up to 32768 at index 6,
    /// so the level must stay between 0 and 6.
    /// </summary>
    public int[] disk = new int[7];

    public void SetDisk()
    {
        for (int i = 0; i < 7; i++)
        {
            disk[i] = 512 * (int)Mathf.Pow(2,i);

        }
    }

    private void Start()
    {
        level = StatusManager.Instance.DiskPoint;
        SetDisk();
        UpdateDiskWhenStarted();
    }

    private void Update()
    {
        level = StatusManager.Instance.DiskPoint;
        UpdateUI();
    }

    #region Disk (Saving Coin)...
    

   
    public void UpdateDiskWhenStarted()
    {
        // Offline gain is income per second × seconds away × SSDPurchased. With CoinPerSec 10,
        // coefficient 1 and level 0, capacity is 5120; 600 s away gives 6000, so CurSaved becomes
        // 5120.
        if (DataManager.Instance.CurSaved + (int)(DataManager.Instance.CoinPerSec 
            * DataManager.Instance.CurRamcoef * DataManager.Instance.TimeAfterLastPlay * ShopManager.Instance.SSDPurchased) 
            <= disk[level] * DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef)
        {
            DataManager.Instance.CurSaved += (int)(DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef 
                * DataManager.Instance.TimeAfterLastPlay * ShopManager.Instance.SSDPurchased);
        }
        else
        {
            DataManager.Instance.CurSaved = (int)(disk[level] * DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef);
        }
    }

    //Coin reward button
    public void GetReward()
    {
        // Shown before CurSaved is zeroed, since the popup reads that value.
        FloatingText.Instance.CreateFloatingText(3);
        DataManager.Instance.Coin += DataManager.Instance.CurSaved;
        DataManager.Instance.CurSaved = 0;

        AdManager.Instance.ShowInterstitial();
    }
    
    public void UpdateUI()
    {
        diskDisplayer.text = "Saved Coins : " + "\n"
            + DataManager.Instance.CurSaved + "\n"
            +" / " + DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef * disk[level];
    }
    #endregion
}
