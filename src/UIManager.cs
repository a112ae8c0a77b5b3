/*
 * Drives the main game HUD. Update rewrites the coin, income, build and disk readouts every frame
 * from DataManager, ShopManager and the Disk component. The button handlers open or close panels,
 * play the click sound and switch scenes. Opening the shop or customize screen also requests a
 * banner and an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager: MonoBehaviour {

    public Text coinDisplayer;
    public Text cpcDisplayer;
    public Text cpsDisplayer;
    public Text gpuDisplayer;
    public Text diskDisplayer;
    public Text curStateDisplayer;
    public GameObject tuneCanvas;
    public GameObject stateCanvas;
    public GameObject MenuSlots;
    public GameObject StatusCanvas;
    public GameObject ShopCanvas;
    public GameObject CustomizeCanvas;
    public GameObject QuestPanel;
    public GameObject UpgradePanel;
    public GameObject diskButton;

    void Update()
    {
        //update the UI every update
        UpdateUI();
    }
	#region button functions mostly
    /// <summary>
    /// Deletes every PlayerPrefs key, which also wipes the StatusManager stats stored there, then
    /// sets Level to 1 if it now reads 0.
    /// </summary>
    public void ResetButton()
    {
        PlayerPrefs.DeleteAll();
        if(DataManager.Instance.Level == 0)
        {
            DataManager.Instance.Level = 1;
        }
    }

    public void TuneButton()
    {
        SoundManager.sounds.PlaySoundButtonClick(); //sound when button clicked
        tuneCanvas.SetActive(true);
    }

    public void OpenState()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        stateCanvas.SetActive(true);
    }

    public void ExitState()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        stateCanvas.SetActive(false);
    }

    /// <summary>
    /// Toggles the menu slots between shown and hidden.
    /// </summary>
    public void MenuButton()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        if (MenuSlots.activeSelf)
        {
            MenuSlots.SetActive(false);
        }
        else
        {
            MenuSlots.SetActive(true);
        }
    }

    public void OpenStatus()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        StatusCanvas.SetActive(true);
        MenuSlots.SetActive(false);
        // Stat text is refreshed on open, since StatusManager's Update does nothing.
        StatusManager.Instance.UpdateStatusUI();
    }
    public void ToMenu()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        MenuSlots.SetActive(false);
        SceneManager.LoadScene("MainScene");
    }

    public void ToShop()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        ShopCanvas.SetActive(true);
        MenuSlots.SetActive(false);
        // Both ads are requested every time this screen opens.
        AdManager.Instance.ShowBanner();
        AdManager.Instance.ShowInterstitial();
    }

    public void ToCustomize()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        CustomizeCanvas.SetActive(true);
        MenuSlots.SetActive(false);
        AdManager.Instance.ShowBanner();
        AdManager.Instance.ShowInterstitial();
    }

    public void ToQuest()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        QuestPanel.SetActive(true);
        MenuSlots.SetActive(false);
    }

    public void ExitQuest()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        QuestPanel.SetActive(false);
    }

    public void ToUpgrade()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        UpgradePanel.SetActive(true);
        MenuSlots.SetActive(false);
    }

    public void ExitUpgrade()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        UpgradePanel.SetActive(false);
    }

    #endregion
    
    //For replacing text part in "Current\nHDD :" by "Current\nSSD :" when the player purchases the SSD, not HDD.
    public void UpdateUI()
    {
        string disk;

        // Any value other than 2 labels the disk as HDD.
        if (ShopManager.Instance.SSDPurchased == 2) //The player purchase the SSD when the value is 2
        {
            disk = "\nSSD : ";
        }
        else
        {
            disk = "\nHDD : ";
        }

        // "#,0" adds thousands separators, so 1234567 shows as 1,234,567.
        coinDisplayer.text = " COIN : " + DataManager.Instance.Coin.ToString("#,0"); //show comma in coin
        cpcDisplayer.text = "Per Click  : " + DataManager.Instance.CoinPerClick;
        cpsDisplayer.text = "Per Sec : " + DataManager.Instance.CoinPerSec + " x " + DataManager.Instance.speed.ToString();
        // The disk text is the Disk component's disk array entry at its level, so that level must
        // be a valid index.
        curStateDisplayer.text = "COMPUTER" + "\n\nCPU : " + DataManager.Instance.CurCPU + "\nRam : " + DataManager.Instance.CurRam + "\nGPU : " + DataManager.Instance.CurGPU + 
                                        disk + diskButton.GetComponent<Disk>().disk[diskButton.GetComponent<Disk>().level];
        gpuDisplayer.text = "CPU Coef : " + DataManager.Instance.CurCPUcoef + "\nRam Coef : " + DataManager.Instance.CurRamcoef;
        // The disk value is followed by per-second income and the Ram coefficient, for example
        // "Disk : <entry> x 5 x 1.5".
        diskDisplayer.text = "Disk : " + diskButton.GetComponent<Disk>().disk[diskButton.GetComponent<Disk>().level]
        + " x " + DataManager.Instance.CoinPerSec + " x " + DataManager.Instance.CurRamcoef;
    }
}
