/*
 * Stores which case, monitor, keyboard and laptop skin are applied, and whether each shop item is
 * unlocked, in PlayerPrefs. The four Cur properties read and write 1-based indices. UpdateImage
 * turns them into sprites from the matching arrays and puts them on the four displayed images, in
 * Awake and after Customize.Apply. The Save and Load pairs are called by the item components,
 * which keep their own isUnlocked flag in memory.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeDataManager : MonoBehaviour
{
    public Image CurrentCase;
    public Image CurrentMonitor;
    public Image CurrentKeyboard;
    public Image CurrentLaptop;

    public Sprite[] cases;
    public Sprite[] monitors;
    public Sprite[] keyboards;
    public Sprite[] laptops;

    private static CustomizeDataManager instance;
    public static CustomizeDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                // If none is found, a new component is added and stored here.
                instance = FindObjectOfType<CustomizeDataManager>();
                if (instance == null)
                {
                    var t = new GameObject("CustomManager2");
                    instance = t.AddComponent<CustomizeDataManager>();
                }
            }
            return instance;
        }
    }

    public int CurCase
    {
        get
        {
            // A missing key reads as 1, the first sprite; the default passed to GetInt gives the
            // same result.
            if (!PlayerPrefs.HasKey("CurCase"))
                return 1;
            return PlayerPrefs.GetInt("CurCase", 1);
        }
        set
        {
            // PlayerPrefs keeps the value in memory and writes it to disk on quit or on
            // PlayerPrefs.Save.
            PlayerPrefs.SetInt("CurCase", value);
        }
    }

    public int CurMonitor
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurMonitor"))
                return 1;
            return PlayerPrefs.GetInt("CurMonitor", 1);
        }
        set
        {
            PlayerPrefs.SetInt("CurMonitor", value);
        }
    }
    public int CurKeyboard
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurKeyboard"))
                return 1;
            return PlayerPrefs.GetInt("CurKeyboard", 1);
        }
        set
        {
            PlayerPrefs.SetInt("CurKeyboard", value);
        }
    }
    public int CurLaptop
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurLaptop"))
                return 1;
            return PlayerPrefs.GetInt("CurLaptop", 1);
        }
        set
        {
            PlayerPrefs.SetInt("CurLaptop", value);
        }
    }


    void Awake()
    {
        UpdateImage();
    }

    public void SaveCase(Case case_)
    {
        // name is the string field declared on Case, which hides the inherited object name, so the
        // key comes from that field.
        string key = case_.name;
        int value;

        if (case_.isUnlocked) value = 1;
        else value = 0;

        // Cases, monitors, keyboards and laptop skins all use the name + "_unlocked" key form, so
        // names must be unique across all four kinds or they share one flag.
        PlayerPrefs.SetInt(key + "_unlocked", value);

    }
    public void LoadCase(Case case_)
    {
        string key = case_.name;
        bool value;

        // A missing key gives 0, so an item never bought loads as locked; any stored value other
        // than 1 also reads as locked.
        if (PlayerPrefs.GetInt(key + "_unlocked", 0) == 1) value = true; 
        else value = false;

        case_.isUnlocked = value;
    }

    public void SaveMonitor(Monitor monitor)
    {
        string key = monitor.name;
        int value;

        if (monitor.isUnlocked) value = 1;
        else value = 0;

        PlayerPrefs.SetInt(key + "_unlocked", value);

    }
    public void LoadMonitor(Monitor monitor)
    {
        string key = monitor.name;
        bool value;

        if (PlayerPrefs.GetInt(key + "_unlocked", 0) == 1) value = true;
        else value = false;

        monitor.isUnlocked = value;
    }

    public void SaveKeyboard(Keyboard keyboard)
    {
        string key = keyboard.name;
        int value;

        if (keyboard.isUnlocked) value = 1;
        else value = 0;

        PlayerPrefs.SetInt(key + "_unlocked", value);

    }
    public void LoadKeyboard(Keyboard keyboard)
    {
        string key = keyboard.name;
        bool value;

        if (PlayerPrefs.GetInt(key + "_unlocked", 0) == 1) value = true;
        else value = false;

        keyboard.isUnlocked = value;
    }

    public void SaveLaptop(LaptopSkin laptop_)
    {
        string key = laptop_.name;
        int value;

        if (laptop_.isUnlocked) value = 1;
        else value = 0;

        PlayerPrefs.SetInt(key + "_unlocked", value);

    }
    public void LoadLaptop(LaptopSkin laptop_)
    {
        string key = laptop_.name;
        bool value;

        if (PlayerPrefs.GetInt(key + "_unlocked", 0) == 1) value = true;
        else value = false;

        laptop_.isUnlocked = value;
    }

    public void UpdateImage()
    {
        // Each stored index must lie between 1 and the array length. For example, CurCase 3
        // selects cases[2], while 0 or a value past the end throws IndexOutOfRangeException.
        CurrentCase.sprite = cases[CurCase-1];
        CurrentMonitor.sprite = monitors[CurMonitor-1];
        CurrentKeyboard.sprite = keyboards[CurKeyboard-1];
        CurrentLaptop.sprite = laptops[CurLaptop-1];
    }

}
