/*
 * Runs the customize screen. Item entries call SetCase, SetMonitor, SetKeyboard or SetLaptop to
 * copy their sprite into a preview image. Apply turns each preview sprite's name into a 1-based
 * index stored through CustomizeDataManager, refreshes the applied images and shows a confirmation
 * for two seconds. Instance finds the scene's component on first use and caches it in a static
 * field. OnEnable refreshes the gem count and hides the laptop preview while the game scene's
 * laptop is at level 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Customize : MonoBehaviour
{
    public GameObject Message;
    public GameObject GameSceneLaptop;

    public Text gemText;
    
    public Image Case;
    public Image Monitor;
    public Image Keyboard;
    public Image Laptop;

    private static Customize instance;
    public static Customize Instance
    {
        get
        {
            // If none exists, a new component is added and stored here.
            if (instance == null)
            {
                instance = FindObjectOfType<Customize>();
                if (instance == null)
                {
                    // The fallback object gets a fresh component with no inspector references set.
                    var t = new GameObject("Customize2");
                    instance = t.AddComponent<Customize>();
                }
            }
            return instance;
        }
    }

    void OnEnable()
    {
        UpdateUI();
        // Hides a message left visible when Exit disabled this object mid-display, since
        // deactivation stops the coroutine before it can hide the message.
        Message.SetActive(false);

        // Inside GetComponent, Laptop names the component type; elsewhere in this class it is the
        // Image field.
        if(GameSceneLaptop.GetComponent<Laptop>().level == 0)
        {
            // Alpha 0 leaves the preview in the layout but invisible.
            Laptop.color = new Color32(255, 255, 255, 0);
        }
        else
        {
            Laptop.color = new Color32(255, 255, 255, 255);
        }
    }

    public void Exit()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        gameObject.SetActive(false);
    }

    public void SetCase(Image img)
    {
        Case.sprite = img.sprite;
    }

    public void SetMonitor(Image img)
    {
        Monitor.sprite = img.sprite;
    }

    public void SetKeyboard(Image img)
    {
        Keyboard.sprite = img.sprite;
    }
    public void SetLaptop(Image img)
    {
        Laptop.sprite = img.sprite;
    }

    public void Apply()
    {

        /* CASE */
        switch (Case.sprite.name)
        {
            // Names must match the sprite assets exactly. Each index is 1-based and must match the
            // sprite's position in CustomizeDataManager's cases array, so Case3 becomes 3 and
            // later reads cases[2]. An unmatched name leaves the stored value unchanged.
            case "Base Case":
                CustomizeDataManager.Instance.CurCase = 1;
                break;
            case "Case2":
                CustomizeDataManager.Instance.CurCase = 2;
                break;
            case "Case3":
                CustomizeDataManager.Instance.CurCase = 3;
                break;
            case "Case4":
                CustomizeDataManager.Instance.CurCase = 4;
                break;
            case "Case5":
                CustomizeDataManager.Instance.CurCase = 5;
                break;
            case "Case6":
                CustomizeDataManager.Instance.CurCase = 6;
                break;
            case "Case7":
                CustomizeDataManager.Instance.CurCase = 7;
                break;

        }

        /* Monitor */
        switch (Monitor.sprite.name)
        {
            case "Base Monitor":
                CustomizeDataManager.Instance.CurMonitor = 1;
                break;
            case "Monitor2":
                CustomizeDataManager.Instance.CurMonitor = 2;
                break;
            case "Monitor3":
                CustomizeDataManager.Instance.CurMonitor = 3;
                break;
            case "Monitor4":
                CustomizeDataManager.Instance.CurMonitor = 4;
                break;
        }
        switch (Keyboard.sprite.name)
        {
            case "Keyboard1":
                CustomizeDataManager.Instance.CurKeyboard = 1;
                break;
            case "Keyboard2":
                CustomizeDataManager.Instance.CurKeyboard = 2;
                break;
            case "Keyboard3":
                CustomizeDataManager.Instance.CurKeyboard = 3;
                break;
            case "Keyboard4":
                CustomizeDataManager.Instance.CurKeyboard = 4;
                break;
        }
        switch (Laptop.sprite.name)
        {
            // Only two laptop skins are mapped, so a third laptop sprite would not be saved.
            case "Base Laptop":
                CustomizeDataManager.Instance.CurLaptop = 1;
                break;
            case "Laptop2":
                CustomizeDataManager.Instance.CurLaptop = 2;
                break;
        }

        // Reads the values just stored, so the applied images change right away.
        CustomizeDataManager.Instance.UpdateImage();
        StartCoroutine(ShowMessage("Successfully Applied!"));
    }

    public void UpdateUI()
    {
        gemText.text = "Gems  " + ShopManager.Instance.Gem;
    }

    private IEnumerator ShowMessage(string message)
    {
        Message.SetActive(true);
        Message.transform.GetChild(0).GetComponent<Text>().text = message;
        // If Apply runs again within two seconds, the earlier coroutine still hides the message at
        // its own deadline.
        yield return new WaitForSeconds(2.0f);
        Message.SetActive(false);
    }
}
