/*
 * Shop entry for a laptop skin, saved under its name field through CustomizeDataManager. Awake
 * loads the unlock flag, then finds the lock panel and price Text through child 0 of this object
 * and hides them once unlocked. Selecting it while locked spends gemPrice gems if enough are held
 * and refreshes the gem label in Customize. Selecting it while unlocked puts its sprite into the
 * Customize laptop preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaptopSkin : MonoBehaviour
{
    public string name;
    public int gemPrice;
    public bool isUnlocked;

    public GameObject lockPanel;
    public Text Price;


    void Awake()
    {
        CustomizeDataManager.Instance.LoadLaptop(this);
        lockPanel = gameObject.transform.GetChild(0).GetChild(0).gameObject;
        Price = gameObject.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>();

        if (isUnlocked)
        {
            lockPanel.SetActive(false);
            Price.transform.parent.gameObject.SetActive(false);
        }

        Price.text = gemPrice.ToString();
        UpdateUI();
    }

    public void SelectLaptopSkin()
    {
        if (!isUnlocked)
        {
            if (ShopManager.Instance.Gem >= gemPrice)
            {
                isUnlocked = true;
                lockPanel.SetActive(false);
                Price.transform.parent.gameObject.SetActive(false);
                CustomizeDataManager.Instance.SaveLaptop(this);
                ShopManager.Instance.Gem -= gemPrice;
                Customize.Instance.UpdateUI();
            }
        }
        else
        {
            Customize.Instance.SetLaptop(gameObject.transform.GetChild(0).GetComponent<Image>());
        }
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (!isUnlocked)
        {
            // Locked entries are tinted dark grey at alpha 150 of 255; unlocked ones return to
            // plain white.
            gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color32(50, 50, 50, 150);
        }
        else
        {
            gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }
}
