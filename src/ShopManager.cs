/*
 * Sells shop items for gems stored in PlayerPrefs: PurchaseItem learns which button was clicked
 * from its parent's name, checks the price, spends gems and applies the item through RandomBox,
 * StatusManager or the SSD and shield counters. Each successful purchase refreshes ShopUI on
 * ShopCanvas, and some show a two-second message. Update polls every frame to dim the SSD button
 * once bought and to show the reward panel while a rewarded video is ready; GetRewardedAd grants 4
 * gems three seconds after showing the ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ShopManager : MonoBehaviour
{
    public GameObject ShopCanvas;
    public GameObject SSDButton;
    public GameObject rewardPanel;
    public GameObject messagePanel;

    private static ShopManager instance;
    public static ShopManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopManager>();
                if(instance == null)
                {
                    GameObject container = new GameObject("ShopManager2");
                    instance = container.AddComponent<ShopManager>();
                }
            }
            return instance;
        }
    }

    public int Gem
    {
        get
        {
            if (!PlayerPrefs.HasKey("Gem"))
            {
                return 0;
            }
            return PlayerPrefs.GetInt("Gem", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gem", value);
        }
    }
    /// <summary>
    /// 1 means not bought and 2 means bought; an absent key counts as 1.
    /// </summary>
    public int SSDPurchased
    {
        get
        {
            if (!PlayerPrefs.HasKey("SSDPurchased"))
            {
                return 1;
            }
            return PlayerPrefs.GetInt("SSDPurchased", 1);
        }
        set
        {
            PlayerPrefs.SetInt("SSDPurchased", value);
        }
    }
    public int ProtectShield
    {
        get
        {
            if (!PlayerPrefs.HasKey("ProtectShield"))
            {
                return 0;
            }
            return PlayerPrefs.GetInt("ProtectShield", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ProtectShield", value);
        }
    }

    public void PurchaseItem()
    {
        // The clicked button's parent name picks the item, so renaming those parent objects in the
        // scene changes what a button buys. Nothing happens with zero gems or a name that matches
        // no case.
        string itemName = EventSystem.current.currentSelectedGameObject.transform.parent.name;
        if (instance.Gem > 0)
        {
            switch (itemName)
            {
                case "1":
                    if (instance.Gem >= 8)
                    {
                        // The box is opened before the 8 gems are taken, so if OpenBox throws, no
                        // gems are spent.
                        RandomBox.Instance.OpenBox();
                        Debug.Log("Box Purchased");
                        Gem -= 8;
                        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
                    }
                    break;

                case "1 (1)":
                    if (Gem >= 30)
                    {
                        RandomBox.Instance.OpenSpecialBox();
                        Debug.Log("Special Box Purchased");
                        Gem -= 30;
                        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
                    }
                    break;

                case "2":
                    if (instance.Gem >= 90 && instance.SSDPurchased == 1)
                    {
                        Debug.Log("SSD Purchased");
                        SSDPurchased = 2;
                        Gem -= 90;
                        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
                        StartCoroutine(ShowMessage("SSD installed!!"));
                    }
                    break;

                case "3":
                    // Weights each stat's points: Power 1, Critical 2, Luck 2, Disk 3. Example:
                    // Power 3, Critical 1, Luck 0, Disk 2 gives 3+2+0+6 = 11; the price is 11/2 =
                    // 5 by integer division and StatPoint grows by 11. ShopUI.UpdateUI shows the
                    // same formula as the price, so both must change together. A total of 0 means
                    // nothing to reset and buys nothing.
                    int gemNumber = StatusManager.Instance.PowerPoint + StatusManager.Instance.CriticalPoint * 2 + StatusManager.Instance.LuckPoint * 2 + StatusManager.Instance.DiskPoint * 3;
                    if (instance.Gem >= gemNumber / 2 && gemNumber > 0)
                    {
                        Debug.Log("Initializer Purchased");
                        instance.Gem -= gemNumber / 2;
                        StatusManager.Instance.StatPoint += gemNumber;
                        StatusManager.Instance.PowerPoint = 0;
                        StatusManager.Instance.CriticalPoint = 0;
                        StatusManager.Instance.LuckPoint = 0;
                        StatusManager.Instance.DiskPoint = 0;
                        StatusManager.Instance.UpdateStatusUI();
                        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
                        StartCoroutine(ShowMessage("Status Initialized"));
                    }
                    break;

                case "4":
                    if (Gem >= 100)
                    {
                        Debug.Log("Protect Shield Purchased");
                        Gem -= 100;
                        ProtectShield += 1;
                        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
                        StartCoroutine(ShowMessage("Protect Shield Purchased!"));
                    }
                    break;
            }
        }
    }


    private void Update()
    {
        if (SSDPurchased == 2)
        {
            Image ssdImage = SSDButton.GetComponent<Image>();
            ssdImage.color = new Color32(255, 255, 255, 150);
        }
        if (admob.Admob.Instance().isRewardedVideoReady())
        {
            rewardPanel.SetActive(true);
        }
        else
        {
            rewardPanel.SetActive(false);
        }
    }

    private IEnumerator ShowMessage(string message)
    {
        messagePanel.SetActive(true);
        messagePanel.transform.GetChild(0).GetComponent<Text>().text = message;
        yield return new WaitForSeconds(2f);
        messagePanel.SetActive(false);
    }

    public void GetRewardedAd()
    {
        AdManager.Instance.ShowRewarded();
        // The 4 gems come from a fixed 3-second Invoke by method name, not from any result
        // reported by the ad.
        Invoke("GetReward", 3f);
    }

    public void GetReward()
    {
        Gem += 4;
        ShopCanvas.GetComponent<ShopUI>().UpdateUI();
    }
}
