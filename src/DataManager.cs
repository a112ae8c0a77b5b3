/*
 * Keeps the game's persistent numbers in PlayerPrefs behind properties, so every read goes to
 * storage and every write is stored at once, and runs the passive income. Values too large for
 * PlayerPrefs' int, such as coins and experience, are kept as decimal strings and parsed back with
 * long.Parse. On Awake it can take values handed over by SceneLinker, and it resets the daily gem
 * counter when the stored play time falls on an earlier day. Start then launches the coin loop and
 * a once-per-second timestamp save; together with the quit handler, that timestamp lets
 * TimeAfterLastPlay measure offline seconds. It also stores owned part counts and laptop progress
 * under keys built from each item's name.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{    
    /// <summary>
    /// Scene object holding the QuestManager whose UI is refreshed after a daily reset.
    /// </summary>
    public GameObject questManager;

    [HideInInspector]
    public int speed = 4;

    [HideInInspector]
    static public int overclock = 1;

    #region SINGLETON

    private static DataManager instance;

    public static DataManager Instance
    {
        get
        {
            // Lazy lookup: finds the scene instance on first use. If none exists a new object gets
            // the component, and that component is returned.
            if (instance == null)
            {
                instance = FindObjectOfType<DataManager>();

                if (instance == null)
                {
                    var container = new GameObject("DataManager2");
                    instance = container.AddComponent<DataManager>();
                }
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Stored as a string because PlayerPrefs has no 64-bit integer; with no key the balance reads
    /// as 0.
    /// </summary>
    public long Coin
    {
        get
        {
            if (!PlayerPrefs.HasKey("Coin"))
            {
                return 0;
            }

            return long.Parse(PlayerPrefs.GetString("Coin"));
        }
        set
        {
            PlayerPrefs.SetString("Coin", value.ToString());
        }
    }

    /// <summary>
    /// Base coins per tap, 1 when nothing is stored; FloatingText adds StatusManager's PowerPoint
    /// and multiplies by the CPU and laptop coefficients.
    /// </summary>
    public long CoinPerClick
    {
        get
        {
            if (!PlayerPrefs.HasKey("coins_per_click"))
            {
                return 1;
            }

            return long.Parse(PlayerPrefs.GetString("coins_per_click", "1"));

        }
        set
        {
            PlayerPrefs.SetString("coins_per_click", value.ToString());
        }
    }

    /// <summary>
    /// Base passive income; the coin loop, Disk and the laptop loop scale it by CurRamcoef and
    /// Laptop.curCoef.
    /// </summary>
    public int CoinPerSec
    {
        get
        {
            if (!PlayerPrefs.HasKey("coins_per_sec"))
            {
                return 0;
            }

            return PlayerPrefs.GetInt("coins_per_sec", 0);

        }
        set
        {
            PlayerPrefs.SetInt("coins_per_sec", value);
        }
    }

    /// <summary>
    /// Coins gathered while away, held until Disk.GetReward moves them into Coin.
    /// </summary>
    public int CurSaved
    {
        get
        {
            if(!PlayerPrefs.HasKey("CurSaved"))
            {
                return 0;
            }
            return PlayerPrefs.GetInt("CurSaved", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CurSaved", value);
        }
    }

    /// <summary>
    /// Names of the equipped CPU, Ram and GPU, each with a readable default when no key exists.
    /// </summary>
    public string CurCPU
    {
        get
        {
            if (!PlayerPrefs.HasKey("cur_cpu"))
            {
                return "basic CPU";
            }
            return PlayerPrefs.GetString("cur_cpu", "basic CPU");
        }
        set
        {
            PlayerPrefs.SetString("cur_cpu", value);
        }
    }

    public string CurRam
    {
        get
        {
            if (!PlayerPrefs.HasKey("cur_ram"))
            {
                return "basic Ram";
            }
            return PlayerPrefs.GetString("cur_ram", "basic Ram");
        }
        set
        {
            PlayerPrefs.SetString("cur_ram", value);
        }
    }
    
    public string CurGPU
    {
        get
        {
            if (!PlayerPrefs.HasKey("cur_gpu"))
            {
                return "basic GPU";
            }
            return PlayerPrefs.GetString("cur_gpu", "basic GPU");
        }
        set
        {
            PlayerPrefs.SetString("cur_gpu", value);
        }
    }

    public float CurCPUcoef
    {
        get
        {
            if (!PlayerPrefs.HasKey("cur_cpu_coef"))
            {
                return 1;
            }
            return PlayerPrefs.GetFloat("cur_cpu_coef", 1);
        }
        set
        {
            PlayerPrefs.SetFloat("cur_cpu_coef", value);
        }
    }

    /// <summary>
    /// Multiplier for passive income used by both coin loops and by the Disk capacity, 1 when
    /// unset.
    /// </summary>
    public float CurRamcoef
    {
        get
        {
            if (!PlayerPrefs.HasKey("cur_ram_coef"))
            {
                return 1;
            }
            return PlayerPrefs.GetFloat("cur_ram_coef", 1);
        }
        set
        {
            PlayerPrefs.SetFloat("cur_ram_coef", value);
        }
    }

    public float Gauge
    {
        get
        {
            if (!PlayerPrefs.HasKey("gauge"))
            {
                return 0;
            }
            return PlayerPrefs.GetFloat("gauge", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("gauge", value);
        }
    }

    public int OverclockUsed
    {
        get
        {
            if (!PlayerPrefs.HasKey("OverclockUsed"))
            {
                return 0;
            }
            return PlayerPrefs.GetInt("OverclockUsed", 0);
        }
        set
        {
            PlayerPrefs.SetInt("OverclockUsed", value);
        }
    }

    #region EXP, Level

    /// <summary>
    /// Same string storage as Coin, so values past the int range survive.
    /// </summary>
    public long EXP
    {
        get
        {
            if(!PlayerPrefs.HasKey("EXP"))
            {
                return 0;
            }
            return long.Parse(PlayerPrefs.GetString("EXP"));
        }
        set
        {
            PlayerPrefs.SetString("EXP",value.ToString());
        }
    }

    public int Level
    {
        get
        {
            if(!PlayerPrefs.HasKey("PlayerLevel"))
            {
                return 0;
            }
            // Returns 0 when no level has been stored; once set, the stored value is read.
            return PlayerPrefs.GetInt("PlayerLevel", 1);
        }
        set
        {
            // Levels above 200 are clamped, e.g. setting 250 stores 200; lower values are stored
            // as given.
            if(value>200)
            {
                value = 200;
            }

            PlayerPrefs.SetInt("PlayerLevel", value);
        }
    }
    #endregion

    #region Time, Saving
    /// <summary>
    /// Parses the DateTime.ToBinary value written by UpdateLastPlayDate; with no stored time it
    /// returns the current moment, so the offline gap on a first run is about zero.
    /// </summary>
    private System.DateTime GetLastPlayTime()
    {
        if(!PlayerPrefs.HasKey("Time"))
        {
            return System.DateTime.Now;
        }
        var TimeString = PlayerPrefs.GetString("Time");
        var timeValue = System.Convert.ToInt64(TimeString);

        return System.DateTime.FromBinary(timeValue);
    }
          
    private void UpdateLastPlayDate()
    {
        // ToBinary keeps the DateTime kind, and the string holds a 64-bit value that PlayerPrefs
        // cannot store as an int.
        PlayerPrefs.SetString("Time", System.DateTime.Now.ToBinary().ToString());
    }

    /// <summary>
    /// Saves the timestamp on exit so the next launch can measure time away.
    /// </summary>
    void OnApplicationQuit()
    {
        UpdateLastPlayDate();
    }

    public int TimeAfterLastPlay
    {
        get
        {
            // Whole seconds since the stored timestamp, truncated by the int cast; a gap of 90.7 s
            // gives 90.
            var now = System.DateTime.Now;
            var lastDate = GetLastPlayTime();
            var restTime = now.Subtract(lastDate);
            return (int)restTime.TotalSeconds;
        }
    }    
    #endregion
   
    #region AWAKE, START, UPDATE
    void Awake()
    {

        //크기 조절
        Screen.SetResolution(1280, 720, true);

        // When SceneLinker reports admin handling, coins, gems and level are taken from it, and
        // stat points are rebuilt as three per level above 1, e.g. level 10 gives 27.
        if (SceneLinker.Instance.AdminHandled)
        {
            Coin = SceneLinker.Instance.LinkerCoins;
            ShopManager.Instance.Gem = SceneLinker.Instance.LinkerGems;
            Level = SceneLinker.Instance.LinkerLevel;
            StatusManager.Instance.StatPoint = (Level - 1) * 3;
        }

        // Compares dates as yy/MM/dd text, so any change of calendar day since the stored time
        // resets the daily gem counter; this runs before the repeating save overwrites the stored
        // time.
        if (GetLastPlayTime().ToString("yy/MM/dd") != System.DateTime.Now.ToString("yy/MM/dd"))
        {
            QuestManager.Instance.DailyGem = 0;
            questManager.GetComponent<QuestManager>().UpdateUI();
        }    
    }
   
    #region START
    void Start()
    {
        StartCoroutine(AddCoinLoop());
        // The first write waits 1 s, so Start methods reading TimeAfterLastPlay at launch still
        // see the previous session's time; after that the stored time stays within about a second
        // of play.
        InvokeRepeating("UpdateLastPlayDate", 1.0f, 1.0f);
    }
    #endregion

    #region UPDATE
    void Update()
    {
        // Uses the invariant culture so the AM/PM text matches the literal on any locale; every
        // frame that falls inside the midnight second repeats the reset.
        if(System.DateTime.Now.ToString("hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) == "12:00:00 AM")
        {
            QuestManager.Instance.DailyGem = 0;
            questManager.GetComponent<QuestManager>().UpdateUI();
        }        
    }
    #endregion
    #endregion

    public void SaveCPU(CPU cpu)
    {
        var id = cpu.CPUname;
        // Key is the part name plus "_num"; LoadCPU reads the same key and falls back to 0 owned,
        // and the Ram and GPU methods follow the same scheme.
        PlayerPrefs.SetInt(id + "_num", cpu.num);
    }

    public void LoadCPU(CPU cpu)
    {
        var id = cpu.CPUname;
        cpu.num = PlayerPrefs.GetInt(id + "_num", 0);
    }

    public void SaveRam(Ram ram)
    {
        var id = ram.RamName;
        PlayerPrefs.SetInt(id + "_num", ram.num);
    }

    public void LoadRam(Ram ram)
    {
        var id = ram.RamName;
        ram.num = PlayerPrefs.GetInt(id +"_num", 0);
    }

    public void SaveGPU(GPU gpu)
    {
        var id = gpu.gpuName;
        PlayerPrefs.SetInt(id + "_num", gpu.num);
    }

    public void LoadGPU(GPU gpu)
    {
        var id = gpu.gpuName;
        gpu.num = PlayerPrefs.GetInt(id + "_num", 0);
    }

    public void SaveLap(Laptop laptop)
    {
        var id = laptop.LaptopName;
        // The unlock flag is an int because PlayerPrefs stores no bools; LoadLap restores both
        // values with 0 as default.
        PlayerPrefs.SetInt(id + "_isUnlocked", laptop.isUnlocked);
        PlayerPrefs.SetInt(id + "_level", laptop.level);
    }

    public void LoadLap(Laptop laptop)
    {
        var id = laptop.LaptopName;
        laptop.isUnlocked = PlayerPrefs.GetInt(id + "_isUnlocked", 0);
        laptop.level = PlayerPrefs.GetInt(id + "_level", 0);
    }

    #region AddCoinLoop
    private System.Collections.IEnumerator AddCoinLoop()
    {
        while (true)
        {
            // Each tick pays CoinPerSec × CurRamcoef × Laptop.curCoef × overclock, truncated: 10 ×
            // 1.5 × 1 × 1 gives 15 every 0.25 s at speed 4.
            instance.Coin += (int)(CoinPerSec * instance.CurRamcoef * Laptop.curCoef* overclock);
            // This check leaves out the laptop coefficient; while it is nonzero, each tick has a 1
            // in 4000 chance of a gem, since integer Random.Range excludes its upper bound, and
            // each tick shows a popup.
            if ((int)(CoinPerSec * instance.CurRamcoef * overclock) != 0)
            {
                int lotto = Random.Range(0, 4000);

                if (lotto == 0)
                {
                    ShopManager.Instance.Gem += 1;
                    FloatingText.Instance.CreateFloatingImage(1);
                    SoundManager.sounds.PlaySoundCoins();
                }

                FloatingText.Instance.CreateFloatingText(1);
            }

            // Recomputed each pass, so a change to speed applies on the next tick; a speed of 0
            // would make the wait infinite.
            yield return new WaitForSeconds(1.0f / speed);
        }
    }
    #endregion
}
