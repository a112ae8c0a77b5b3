/*
 * Runs the part-assembly screen: the player picks a CPU, Ram and GPU, and each pick adds that
 * part's success rate to a running total. Assemble rolls against that total plus the luck stat. A
 * part taken from inventory is parked in a static storage field. CloseCanvas puts parked parts
 * back, a successful Assemble keeps them and commits their stats to DataManager, and a failed one
 * loses them unless a shield is spent. Initialize clears the slots and selections, so each attempt
 * starts from zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MotherBoard: MonoBehaviour { 

    #region UI components
    //UI
    public Text curState;
    public Text statusDisplay;
    public Text rateDisplay;
    public Text shieldDisplay;
    public Toggle shieldToggle;
    public GameObject messagePanel;
    public Text message;
    public GameObject CPUcanvas;
    public GameObject RamCanvas;
    public GameObject GPUcanvas;
    public GameObject CPUslot;
    public GameObject RamSlot;
    public GameObject GPUSlot;
    #endregion

    #region boolean
    public bool AssembleSuccess;
    bool Assembled;
    #endregion

    #region integers and floats
    int successRate;
    int coinPerClick = 1;
    int coinPerSec = 1;
    float cpuCoef = 1;
    float ramCoef = 1;
    #endregion

    #region strings
    [HideInInspector]
    public string selectedCPU;
    [HideInInspector]
    public string selectedRam;
    [HideInInspector]
    public string selectedGPU;
    #endregion

    #region  storageVariables
    /// <summary>
    /// Static so part components can set them directly when a part is used. Each holds a part whose
    /// count was decremented but not yet committed or returned.
    /// </summary>
    public static CPU cpuStorage = null;
    public static Ram ramStorage;
    public static GPU gpuStorage;
    #endregion

    //instance variable
    private static MotherBoard instance;

    #region propperties
    /// <summary>
    /// Finds the scene's MotherBoard on first access and, if none exists, creates one on a new
    /// GameObject, so callers get an instance either way.
    /// </summary>
    public static MotherBoard Instance
    {
        get 
        {
            if(instance == null)
            {
                instance = FindObjectOfType<MotherBoard>();
                if(instance == null)
                {
                    GameObject container = new GameObject("MotherBoard2");
                    instance = container.AddComponent<MotherBoard>();
                }
            }
            return instance;
        }
    }
    #endregion

    #region Unity_Event_Functions
    /// <summary>
    /// Resets the build before first use and leaves the shield unchecked, so a shield is spent only
    /// after the player turns it on.
    /// </summary>
    void Start()
    {
        Initialize();

        shieldToggle.isOn = false;
    }

    void OnEnable() => UpdateUI();

    /// <summary>
    /// Unchecks the shield once none remain, so Assemble does not spend a shield the player no
    /// longer has.
    /// </summary>
    void Update()
    {
        if(ShopManager.Instance.ProtectShield <= 0)
        {
            shieldToggle.isOn = false;
        }
    }
    #endregion

    #region Button
    public void ChangeCPU()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        CPUcanvas.SetActive(true);
    }

    public void ChangeRam()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        RamCanvas.SetActive(true);
    }

    public void ChangeGPU()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        GPUcanvas.SetActive(true);
    }
    /// <summary>
    /// Returns each parked part to inventory (count plus one, display refreshed, saved) and clears
    /// its storage field, so parts chosen but not assembled survive closing the screen. It then
    /// hides the parent panel, the picker canvases and the message panel, and resets the slots.
    /// </summary>
    public void CloseCanvas()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        if(cpuStorage != null || ramStorage != null || gpuStorage !=null)
        {
            if(cpuStorage != null)
            {
                cpuStorage.num++;
                cpuStorage.GetComponent<CPU>().UpdateUI();
                DataManager.Instance.SaveCPU(cpuStorage);
                cpuStorage = null;
            }
            if(ramStorage != null)
            {
                ramStorage.num++;
                ramStorage.GetComponent<Ram>().UpdateUI();
                DataManager.Instance.SaveRam(ramStorage);
                ramStorage = null;
            }
            if(gpuStorage != null)
            {
                gpuStorage.num++;
                gpuStorage.GetComponent<GPU>().UpdateUI();
                DataManager.Instance.SaveGPU(gpuStorage);
                gpuStorage = null;
            }
        }
        transform.parent.gameObject.SetActive(false);

        if (CPUcanvas.activeSelf || RamCanvas.activeSelf || GPUcanvas.activeSelf)
        {
            CPUcanvas.SetActive(false);
            RamCanvas.SetActive(false);
            GPUcanvas.SetActive(false);
        }
        messagePanel.SetActive(false);

        Initialize();
    }
    #endregion

    #region initialize
    /// <summary>
    /// The Destroy calls blank the slot images and zero coinPerClick and coinPerSec, while cpuCoef
    /// and ramCoef keep their last values.
    /// </summary>
    public void Initialize()
    {
        Assembled = false;
        successRate = 0;

        DestroyCPU();
        DestroyRam();
        DestroyGPU();

        selectedCPU = null;
        selectedRam = null;
        selectedGPU = null;
    }

    void OnApplicationQuit()
    {
        Initialize();
    }

    #endregion

    #region customize_attach function
    public bool CheckAllSelected()
    {
        if(selectedCPU != null && selectedRam != null && selectedGPU !=null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Does nothing unless all three parts are chosen.
    /// </summary>
    public void Assemble()
    {
        if (CheckAllSelected())
        {
            Assembled = true;

            // Integer Random.Range returns 0 to 99, and the roll passes when randNum <=
            // successRate + luck. With rate 60 and luck 5, values 0 to 65 pass, which is 66 of 100
            // outcomes; a total of 99 or more always passes.
            int randNum = Random.Range(0, 100);
            if (randNum <= successRate + StatusManager.Instance.LuckPoint)
            {
                // The shield is spent whenever the toggle is on, on success as well as failure.
                if(shieldToggle.isOn)
                {
                    ShopManager.Instance.ProtectShield--;
                }
                AssembleSuccess = true;
                // The pending stats and part names become the current build in DataManager.
                // Storage is cleared so CloseCanvas does not hand the used parts back.
                DataManager.Instance.CurCPUcoef = cpuCoef;
                DataManager.Instance.CurRamcoef = ramCoef;
                DataManager.Instance.CoinPerClick = coinPerClick;
                DataManager.Instance.CoinPerSec = coinPerSec;
                DataManager.Instance.CurCPU = selectedCPU;
                DataManager.Instance.CurRam = selectedRam;
                DataManager.Instance.CurGPU = selectedGPU;
                cpuStorage = null;
                ramStorage = null;
                gpuStorage = null;
                StartCoroutine(ShowMessage());
            }
            else
            {
                AssembleSuccess = false;
                // With the shield on, a failed build returns one of each parked part to inventory
                // and saves the counts; without it the parts are gone.
                if(shieldToggle.isOn)
                {
                    ShopManager.Instance.ProtectShield--;
                    cpuStorage.num++;
                    ramStorage.num++;
                    gpuStorage.num++;
                    DataManager.Instance.SaveCPU(cpuStorage);
                    DataManager.Instance.SaveRam(ramStorage);
                    DataManager.Instance.SaveGPU(gpuStorage);
                }
                cpuStorage = null;
                ramStorage = null;
                gpuStorage = null;
                StartCoroutine(ShowMessage());

                // Only failed builds blank the slots here; after success the slots keep showing
                // the parts until Initialize runs.
                DestroyCPU();
                DestroyRam();
                DestroyGPU();
            }

            // Selections and rate reset either way, so the next attempt needs three fresh picks.
            selectedCPU = null;
            selectedRam = null;
            selectedGPU = null;
            successRate = 0;
            UpdateUI();
        }
    }

    /// <summary>
    /// The argument is the part's image object; its parent carries the CPU component that supplies
    /// the name, coins per click and success rate.
    /// </summary>
    public void SetCPU(GameObject CPU)
    {
        Image CPUSlotImage = CPUslot.GetComponent<Image>();

        Image CPUImage = CPU.GetComponent<Image>();

        selectedCPU = CPU.transform.parent.GetComponent<CPU>().CPUname;

        CPUSlotImage.sprite = CPUImage.sprite;

        CPUSlotImage.color = new Color(CPUSlotImage.color.r, CPUSlotImage.color.g, CPUSlotImage.color.b, 255f);

        coinPerClick = CPU.transform.parent.GetComponent<CPU>().coinsPerClick;
        // successRate accumulates across the three Set calls and is capped at 100 only in
        // UpdateUI.
        successRate += CPU.transform.parent.GetComponent<CPU>().successRate;
        UpdateUI();
    }

    public void DestroyCPU()
    {
        Image CPUSlotImage = CPUslot.GetComponent<Image>();

        CPUSlotImage.sprite = null;

        CPUSlotImage.color = new Color(255, 255, 255, 0.1f);
        // Zeroing makes the New preview show 0 per click until another CPU is set.
        coinPerClick = 0;
        UpdateUI();
    }

    public void SetRam(GameObject Ram)
    {
        Image RamSlotImage = RamSlot.GetComponent<Image>();
        
        Image RamImage = Ram.GetComponent<Image>();

        selectedRam = Ram.transform.parent.GetComponent<Ram>().RamName;

        RamSlotImage.sprite = RamImage.sprite;

        RamSlotImage.color = new Color(RamSlotImage.color.r, RamSlotImage.color.g, RamSlotImage.color.b, 255f);

        coinPerSec = Ram.transform.parent.GetComponent<Ram>().coinPerSecond;
        successRate += Ram.transform.parent.GetComponent<Ram>().successRate;
        UpdateUI();
    }

    public void DestroyRam()
    {
        Image RamSlotImage = RamSlot.GetComponent<Image>();
        
        RamSlotImage.sprite = null;

        RamSlotImage.color = new Color(255, 255, 255, 0.1f);
        coinPerSec = 0;
        UpdateUI();
    }

    public void SetGPU(GameObject GPU)
    {
        Image GPUSlotImage = GPUSlot.GetComponent<Image>();
        
        Image GPUImage = GPU.GetComponent<Image>();

        selectedGPU = GPU.transform.parent.GetComponent<GPU>().gpuName;

        GPUSlotImage.sprite = GPUImage.sprite;

        GPUSlotImage.color = new Color(GPUSlotImage.color.r, GPUSlotImage.color.g, GPUSlotImage.color.b, 255f);

        // The GPU sets the multipliers shown against per-click and per-second income, and adds its
        // success rate.
        cpuCoef = GPU.transform.parent.GetComponent<GPU>().cpuCoefficient;
        ramCoef = GPU.transform.parent.GetComponent<GPU>().ramCoefficient;
        successRate += GPU.transform.parent.GetComponent<GPU>().successRate;
        UpdateUI();
    }

    /// <summary>
    /// Unlike the CPU and Ram versions, this leaves cpuCoef and ramCoef unchanged.
    /// </summary>
    public void DestroyGPU()
    {
        Image GPUSlotImage = GPUSlot.GetComponent<Image>();
        
        GPUSlotImage.sprite = null;

        GPUSlotImage.color = new Color(255, 255, 255, 0.1f);

        UpdateUI();
    }

    /// <summary>
    /// Shows the committed build from DataManager beside the pending one from this object's fields,
    /// so the two can be compared before assembling.
    /// </summary>
    public void UpdateUI()
    {
        if(successRate > 100)
        {
            successRate = 100;
        }
        curState.text = "Current\n\nPerClick : " + DataManager.Instance.CoinPerClick + " x " + DataManager.Instance.CurCPUcoef + "\nPer Sec : " + DataManager.Instance.CoinPerSec + " x " + DataManager.Instance.CurRamcoef; 
        statusDisplay.text = "New\n\nPer Click : " + coinPerClick + " x " + cpuCoef + "\nPer Sec : " + coinPerSec + " x " + ramCoef;
        // With rate 60 and luck 5 this reads "Assemble Success Rate : 60 + 5%".
        rateDisplay.text = "Assemble Success Rate : " + successRate + " + " + StatusManager.Instance.LuckPoint + "%";
        shieldDisplay.text = "X " + ShopManager.Instance.ProtectShield;
    }

    /// <summary>
    /// Shows a blue "Success!!" or red "Failed!!" panel for two seconds, then hides it and clears
    /// Assembled. The panel appears only because Assemble sets Assembled before starting the
    /// coroutine.
    /// </summary>
    IEnumerator ShowMessage()
    {
        if (Assembled)
        {
            messagePanel.SetActive(true);
            
            if (AssembleSuccess)
            {
                Image Panel = messagePanel.GetComponent<Image>();
                Panel.color = new Color32(0, 139, 255, 165);
                message.text = "Success!!";
            }
            else
            {
                Image Panel = messagePanel.GetComponent<Image>();
                Panel.color = new Color32(255, 0, 0, 165);
                message.text = "Failed!!";
            }
        }

        yield return new WaitForSeconds(2);
        messagePanel.SetActive(false);

        Assembled = false;
        
    }
    #endregion
}
