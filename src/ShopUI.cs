/*
 * Shows the shop's gem count and the stat reset price, refreshing whenever the shop canvas is
 * enabled and after each change; the other buttons play a click sound and toggle the shop and IAP
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    public Text gemText;
    public Text statInitPrice;
    public GameObject shopCanvas;
    public GameObject IAPPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    public void BackToGameButton()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        shopCanvas.SetActive(false);
    }

    public void IAPPanelButton()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        IAPPanel.SetActive(true);
    }

    public void ExitIAP()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        IAPPanel.SetActive(false);
    }

    public void AddGem()
    {
        ShopManager.Instance.Gem += 5;
        UpdateUI();
    }

    public void UpdateUI()
    {
        gemText.text = "Gems  " + ShopManager.Instance.Gem;
        // Same weighted sum as ShopManager's stat reset, halved with integer division, so 11
        // weighted points show a price of 5.
        statInitPrice.text = "Price : " + ((StatusManager.Instance.PowerPoint + StatusManager.Instance.CriticalPoint * 2 + StatusManager.Instance.LuckPoint * 2 + StatusManager.Instance.DiskPoint * 3) / 2).ToString();
    }
}
