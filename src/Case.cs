/*
 * Shop entry for a case skin that costs gems. Awake restores its unlock flag from
 * CustomizeDataManager, finds its lock panel and price label by child index, and dims the image
 * while locked. Selecting a locked entry buys it if enough gems are held; selecting an unlocked
 * one copies its sprite into the Customize preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class Case : MonoBehaviour
{
    public string name;
    public int gemPrice;
    public bool isUnlocked;

    public GameObject lockPanel;
    public Text Price;


    void Awake()
    {
        CustomizeDataManager.Instance.LoadCase(this);
        // Fixed layout: child 0 holds the image, its child 0 is the lock panel and its child 1
        // wraps the price Text.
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

    public void SelectCase()
    {
        if (!isUnlocked)
        {
            // Buying does not also preview the case; a second select does that.
            if (ShopManager.Instance.Gem >= gemPrice)
            {
                isUnlocked = true;
                lockPanel.SetActive(false);
                Price.transform.parent.gameObject.SetActive(false);
                CustomizeDataManager.Instance.SaveCase(this);
                ShopManager.Instance.Gem -= gemPrice;
                Customize.Instance.UpdateUI();
            }
        }
        else
        {
            Customize.Instance.SetCase(gameObject.transform.GetChild(0).GetComponent<Image>());
        }
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (!isUnlocked)
        {
            gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color32(50,50,50,150);
        }
        else
        {
            gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }
}
