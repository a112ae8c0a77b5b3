/*
 * Represents one purchasable GPU: its owned count is loaded from PlayerPrefs on Awake, buying
 * spends coins and raises the count, and using one hands it to the MotherBoard and hides the shop
 * canvas. Each change is saved at once through DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPU : MonoBehaviour
{
    public Text gpuDisplayer;
    public GameObject GPUImg;

    GameObject GPUCanvas;

    #region SINGLETON
    private static GPU instance;

    /// <summary>
    /// Returns the first GPU found in the scene, even when several exist.
    /// </summary>
    public static GPU Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GPU>();

                if (instance == null)
                {
                    var container = new GameObject("GPU2");
                    instance = container.AddComponent<GPU>();
                }
            }

            return instance;
        }
    }
    #endregion

    public string gpuName;
    public float cpuCoefficient=1f;
    public float ramCoefficient = 1f;
    public int num;
    public int cost;
    public int successRate = 15;
    public int randomBoxRate;

    #region AWAKE, ONENABLE
    private void Awake()
    {
        DataManager.Instance.LoadGPU(this);
        UpdateUI();
    }

    private void OnEnable()
    {
        UpdateUI();
    }
    #endregion

    #region GPU selling..
    //Buy GPU
    public void PurchaseGPU()
    {
        SoundManager.sounds.PlaySoundButtonClick();

        if (DataManager.Instance.Coin >= cost)
        {
            DataManager.Instance.Coin -= cost;
            num += 1;
            DataManager.Instance.SaveGPU(this);
            UpdateUI();
        }
    }
    //Use GPU
    public void UseGPU()
    {
        // The canvas is the fourth ancestor of this object, so the button hierarchy must keep that
        // depth.
        GPUCanvas = transform.parent.parent.parent.parent.gameObject;

        SoundManager.sounds.PlaySoundButtonClick();

        // Installs only when one is owned and the motherboard slot is empty; otherwise the click
        // just plays a sound.
        if (num > 0 && MotherBoard.Instance.selectedGPU == null)
        {
            num -= 1;
            MotherBoard.gpuStorage = this;
            DataManager.Instance.SaveGPU(this);
            UpdateUI();
            MotherBoard.Instance.SetGPU(GPUImg);
            GPUCanvas.SetActive(false);
        }
    }
    #endregion

    public void UpdateUI()
    {
        // The "#,0" format adds the current culture's group separators to the cost.
        gpuDisplayer.text = "Num : " + num + "\nCost : " + cost.ToString("#,0") + "\ncpu coef : x" + cpuCoefficient + ", ram coef : x" + ramCoefficient;
    }
}
