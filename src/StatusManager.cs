/*
 * Manages the stat screen. Each stat is an int property read and written straight through
 * PlayerPrefs, so values persist without a separate save step. Upgrade buttons spend stat points
 * at a per-stat cost, Exit refunds levels above the cap, and UpdateStatusUI renders the levels and
 * derived bonuses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StatusManager : MonoBehaviour {

    public Text powerText;
    public Text criticalText;
    public Text luckText;
    public Text diskText;
    public Text statusPoint;
    public Text explanationText;
    public GameObject statCanvas;

    //Critical determine if the click is critical or not
    public static bool critical;

    //instance variable 
    private static StatusManager instance;

    //property of instance
    public static StatusManager Instance
    {
        // Finds the scene's StatusManager on first access and creates one on a new GameObject if
        // none exists.
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<StatusManager>();
                if (instance == null)
                {
                    GameObject container = new GameObject("StatusManager2");
                    instance = container.AddComponent<StatusManager>();
                }
            }
            return instance;
        }
    }

    #region properties

    public int StatPoint
    {
        get
        {
            // A missing key yields 0; the HasKey branch and the GetInt default agree.
            if (PlayerPrefs.HasKey("StatPoint"))
            {
                return PlayerPrefs.GetInt("StatPoint", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("StatPoint", value);
        }
    }

    public int PowerPoint
    {
        get
        {
            if (PlayerPrefs.HasKey("PowerPoint"))
            {
                return PlayerPrefs.GetInt("PowerPoint", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("PowerPoint", value);
        }
    }

    public int CriticalPoint
    {
        get
        {
            if (PlayerPrefs.HasKey("CriticalPoint"))
            {
                return PlayerPrefs.GetInt("CriticalPoint", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("CriticalPoint", value);
        }
    }

    public int LuckPoint
    {
        get
        {
            if (PlayerPrefs.HasKey("LuckPoint"))
            {
                return PlayerPrefs.GetInt("LuckPoint", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("LuckPoint", value);
        }
    }

    public int DiskPoint
    {
        get
        {
            if (PlayerPrefs.HasKey("DiskPoint"))
            {
                return PlayerPrefs.GetInt("DiskPoint", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("DiskPoint", value);
        }
    }

    public int SkillPoint
    {
        get
        {
            // Unlike the other stats, a missing SkillPoint defaults to Level - 50, which is
            // negative below level 50 (for example, -8 at level 42).
            if (PlayerPrefs.HasKey("SkillPoint"))
            {
                return PlayerPrefs.GetInt("SkillPoint", DataManager.Instance.Level - 50);
            }
            else
            {
                return DataManager.Instance.Level - 50;
            }
        }
        set
        {
            PlayerPrefs.SetInt("SkillPoint", value);
        }
    }
    #endregion

    #region unity_event_functions
    void Awake()
    {

    }

    void Start()
    {

    }
    void Update()
    {

    }
    #endregion

    #region button functions
    /// <summary>
    /// Refunds levels above 30 at 2 stat points each: CriticalPoint 33 gives 6 points back and
    /// drops to 30. Only one of Critical or Luck is trimmed per call, Critical first.
    /// </summary>
    public void Exit()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        if(CriticalPoint > 30)
        {
            StatPoint += (CriticalPoint - 30) * 2;
            CriticalPoint -= (CriticalPoint - 30);
        }
        else if(LuckPoint > 30)
        {
            StatPoint += (LuckPoint - 30) * 2;
            LuckPoint -= (LuckPoint - 30);
        }
        statCanvas.SetActive(false);
    }

    //Upgrade button in the Settings. When clicked, the point adds 1.
    public void UpgradeButton()
    {
        // The clicked button's parent name selects the stat, so slot objects must keep these exact
        // names; an unmatched name spends nothing.
        var button = EventSystem.current.currentSelectedGameObject.transform.parent.name;
        if (StatPoint > 0)
        {
            switch(button)
            {
                // Power costs 1 point and has no cap.
                case "Power Slot":
                        instance.PowerPoint ++;
                        instance.StatPoint --;
                        UpdateStatusUI();
                        break;
                case "Critical Slot":
                    // Raising is allowed only from 29 or below, so Critical and Luck stop at 30.
                    if (StatPoint >= 2 && CriticalPoint <= 29)
                    {
                        instance.CriticalPoint++;
                        instance.StatPoint -= 2;
                        UpdateStatusUI();
                    }
                    break;
                case "Luck Slot":
                    if (StatPoint >= 2 && LuckPoint <= 29) //needs 2 status point to level up the luck status
                    {
                        instance.LuckPoint++;
                        instance.StatPoint -= 2;
                        UpdateStatusUI();
                    }
                    break;
                case "Disk Slot":
                    // Disk costs 3 points, and the check stops it at 6.
                    if (StatPoint >= 3 && DiskPoint <= 5) //needs 3 status point to level up the disk status
                    {
                        instance.DiskPoint++;
                        instance.StatPoint -= 3;
                        UpdateStatusUI();
                    }
                    break;
            }
        }
    }
    #endregion
    /// <summary>
    /// The caps shown (30, 30, 6) match the limits enforced in UpgradeButton.
    /// </summary>
    public void UpdateStatusUI()
    {
        powerText.text = " Power  LV " + instance.PowerPoint;
        criticalText.text = " Critical  LV " + instance.CriticalPoint + " / " + 30;
        luckText.text = " Luck  LV " + instance.LuckPoint + " / " + 30;
        diskText.text = " Disk  LV " + instance.DiskPoint + " / " + 6;
        statusPoint.text = " Status Point " + instance.StatPoint;
        // Critical chance is shown as level + 1 percent. Disk volume doubles per Disk level from
        // 512, so level 3 shows 4,096.
        explanationText.text = "Bonus Per Click +" + PowerPoint + "\nCritical : " + (CriticalPoint + 1) 
                               + "%\nBonus Assemble rate : " + LuckPoint + "%\nDisk Volume : " + (512f * Mathf.Pow(2, DiskPoint)).ToString("0,0");
    }
}
