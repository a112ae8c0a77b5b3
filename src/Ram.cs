/*
 * A Ram inventory entry: it loads its saved count on Awake, buys units with coins, and hands one
 * to the MotherBoard when used. It parks itself in MotherBoard.ramStorage so the unit can be
 * returned later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ram : MonoBehaviour {
    public Text ramDisplayer;
    public GameObject ramImg;
    public GameObject RamCanvas;
    public string RamName;
    public int num;
    public int cost;
    public int coinPerSecond;
    public int successRate;
    public int randomBoxRate;

    private void Awake()
    {
        DataManager.Instance.LoadRam(this);
        UpdateUI();
    }

    //In enable just update ui
    private void OnEnable()
    {
        UpdateUI();
    }

    public void PurchaseRam()
    {
        SoundManager.sounds.PlaySoundButtonClick(); //play button sound
        // If coins fall short of cost, nothing changes beyond the click sound.
        if (DataManager.Instance.Coin >= cost)
        {
            DataManager.Instance.Coin -= cost;
            num++;
            DataManager.Instance.SaveRam(this);
            UpdateUI();
        }
    }

    public void UseRam()
    {
        // The picker canvas is taken to be four parents above this object.
        RamCanvas = transform.parent.parent.parent.parent.gameObject;
        SoundManager.sounds.PlaySoundButtonClick(); //play button sound
        // Use is refused while a Ram is already selected, so a build holds one Ram.
        if (num > 0 && MotherBoard.Instance.selectedRam == null)
        {
            num--;
            MotherBoard.ramStorage = this;
            DataManager.Instance.SaveRam(this);
            UpdateUI();
            MotherBoard.Instance.SetRam(ramImg);
            RamCanvas.SetActive(false);
        }
    }

    public void UpdateUI()
    {
        // "#,0" groups thousands, so a cost of 12500 shows as 12,500.
        ramDisplayer.text = RamName + " x " + num + "\nCost : " + cost.ToString("#,0") + "\nSpeed : " + coinPerSecond;
    }
}
