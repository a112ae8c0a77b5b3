/*
 * Runs the loot box: OpenBox and OpenSpecialBox make a weighted random pick across the child items
 * of the CPU, Ram and GPU lists, add one to the won item's count through DataManager, and show the
 * chest canvas. The win reaches the reveal through randomItemSprite and randomItemName, and the
 * box kind through specialBox, so a box must be opened before OpenChest is pressed. OpenChest
 * starts ChestOpener, which swaps in the open sprite and after a second shows the item;
 * chestOpened blocks a second reveal until CloseChest hides the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomBox : MonoBehaviour
{
    public GameObject CPUlist;
    public GameObject Ramlist;
    public GameObject GPUlist;
    public GameObject RandomBoxCanvas;
    public GameObject Chest;
    public Sprite ChestSprite;
    public Sprite ChestOpenSprite;
    public Sprite SpecialChest;
    public Sprite SpecialChestOpen;
    public Text ChestItemName;
    public Sprite randomItemSprite;
    public string randomItemName;
    public GameObject CloseButton;
    public int sumOfCPURates;
    public int sumOfRamRates;
    public int sumOfGPURates;
    /// <summary>
    /// Cached total of every item's randomBoxRate, set once in Start; rates changed afterwards are
    /// not reflected until it is recomputed, and a box opened before Start runs rolls against 0.
    /// </summary>
    public int sumOfAllRates;
    bool specialBox;
    bool chestOpened;
    private static RandomBox instance;
    /// <summary>
    /// Returns the scene's RandomBox, finding it on first use or adding one to a new GameObject if
    /// none exists.
    /// </summary>
    public static RandomBox Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RandomBox>();
                if(instance == null)
                {
                    GameObject container = new GameObject("RandomBoxManager");
                    instance = container.AddComponent<RandomBox>();
                }
            }
            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        chestOpened = false;
        sumOfAllRates = GetSumOfAllRates();
    }

    /// <summary>
    /// Walks the three lists in the same CPU, Ram, GPU order that OpenBox lays out its bands; each
    /// child must carry the matching component, or GetComponent returns null and reading its rate
    /// throws.
    /// </summary>
    public int GetSumOfAllRates()
    {
        int sumOfRates = 0;
        int CPUs = CPUlist.transform.childCount;
        int Rams = Ramlist.transform.childCount;
        int GPUs = GPUlist.transform.childCount;
        for (int i = 0; i < CPUs; i++)
        {
            sumOfRates += CPUlist.transform.GetChild(i).GetComponent<CPU>().randomBoxRate;
        }
        for (int i = 0; i < Rams; i++)
        {
            sumOfRates += Ramlist.transform.GetChild(i).GetComponent<Ram>().randomBoxRate;
        }
        for (int i = 0; i < GPUs; i++)
        {
            sumOfRates += GPUlist.transform.GetChild(i).GetComponent<GPU>().randomBoxRate;
        }
        return sumOfRates;
    }

    /// <summary>
    /// Sums rates from child index start to the end of the list; a start at or past the child count
    /// gives 0. OpenSpecialBox calls this and the Ram and GPU versions with 4 to match its loops.
    /// </summary>
    public int GetSumOfCPU(int start)
    {
        int sumOfRates = 0;
        int CPUs = CPUlist.transform.childCount;
        for (int i = start; i < CPUs; i++)
        {
            sumOfRates += CPUlist.transform.GetChild(i).GetComponent<CPU>().randomBoxRate;
        }
        return sumOfRates;
    }
    public int GetSumOfRam(int start)
    {
        int sumOfRates = 0;
        int Rams = Ramlist.transform.childCount;
        for (int i = start; i < Rams; i++)
        {
            sumOfRates += Ramlist.transform.GetChild(i).GetComponent<Ram>().randomBoxRate;
        }
        return sumOfRates;
    }
    public int GetSumOfGPU(int start)
    {
        int sumOfRates = 0;
        int GPUs = GPUlist.transform.childCount;
        for (int i = start; i < GPUs; i++)
        {
            sumOfRates += GPUlist.transform.GetChild(i).GetComponent<GPU>().randomBoxRate;
        }
        return sumOfRates;
    }

    public void OpenBox()
    {
        specialBox = false;
        int CPUs = CPUlist.transform.childCount;
        int Rams = Ramlist.transform.childCount;
        int GPUs = GPUlist.transform.childCount;
        // Random.Range with int arguments excludes the maximum, so the roll lies in 0 to
        // sumOfAllRates - 1. Each item then owns the half-open band from startingAt to startingAt
        // + rate, laid end to end across CPUs, Rams and GPUs. Example: CPU rates 5 and 3 and one
        // Ram of 2 give a total of 10; a roll of 6 falls in 5..7 and wins the second CPU. A rate
        // of 0 gives an empty band that never wins.
        int randomNumber = Random.Range(0, sumOfAllRates);
        int startingAt = 0;
        for (int i = 0; i < CPUs; i++)
        {
            CPU cpuObj = CPUlist.transform.GetChild(i).GetComponent<CPU>();
            // The loops do not stop at a match; with non-negative rates the bands don't overlap,
            // so later items only advance startingAt.
            if (randomNumber >= startingAt && randomNumber < startingAt + cpuObj.randomBoxRate)
            {
                Debug.Log("Get CPU  " + cpuObj.name);
                // The count is refreshed from DataManager before the increment and saved right
                // after, so the new total is persisted at once.
                DataManager.Instance.LoadCPU(cpuObj);
                cpuObj.num += 1;
                DataManager.Instance.SaveCPU(cpuObj);
                // The item's first child must hold an Image; its sprite is what ChestOpener later
                // shows in place of the chest.
                randomItemSprite = cpuObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = cpuObj.CPUname;
            }
            startingAt += cpuObj.randomBoxRate;
        }
        for (int i = 0; i < Rams; i++)
        {
            Ram ramObj = Ramlist.transform.GetChild(i).GetComponent<Ram>();
            if (randomNumber >= startingAt && randomNumber < startingAt + ramObj.randomBoxRate)
            {
                Debug.Log("Ram  " + ramObj.name);
                DataManager.Instance.LoadRam(ramObj);
                ramObj.num += 1;
                DataManager.Instance.SaveRam(ramObj);
                randomItemSprite = ramObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = ramObj.RamName;
            }
            startingAt += ramObj.randomBoxRate;
        }
        for (int i = 0; i < GPUs; i++)
        {
            GPU gpuObj = GPUlist.transform.GetChild(i).GetComponent<GPU>();
            if (randomNumber >= startingAt && randomNumber < startingAt + GPUlist.transform.GetChild(i).GetComponent<GPU>().randomBoxRate)
            {
                Debug.Log("GPU  " + gpuObj.name);
                DataManager.Instance.LoadGPU(gpuObj);
                gpuObj.num += 1;
                DataManager.Instance.SaveGPU(gpuObj);
                randomItemSprite = gpuObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = gpuObj.gpuName;
            }
            startingAt += gpuObj.randomBoxRate;
        }
        // Makes the canvas's first child Image fully transparent and resets the chest to its
        // closed sprite at the normal box size.
        RandomBoxCanvas.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        RandomBoxCanvas.SetActive(true);
        Image ChestImage = Chest.GetComponent<Button>().image;
        ChestImage.rectTransform.sizeDelta = new Vector2(229, 200);
        ChestImage.sprite = ChestSprite;
    }

    public void OpenSpecialBox()
    {
        specialBox = true;
        int CPUs = CPUlist.transform.childCount;
        int Rams = Ramlist.transform.childCount;
        int GPUs = GPUlist.transform.childCount;
        // Only children from index 4 onward take part in each list; the roll's range is summed
        // over the same slices, so the loop start and the GetSum argument must stay equal. A list
        // with four or fewer children adds nothing.
        int randomNumber = Random.Range(0, GetSumOfCPU(4) + GetSumOfRam(4) + GetSumOfGPU(4));
        int startingAt = 0;
        for (int i = 4; i < CPUs; i++)
        {
            CPU cpuObj = CPUlist.transform.GetChild(i).GetComponent<CPU>();
            if (randomNumber >= startingAt && randomNumber < startingAt + cpuObj.randomBoxRate)
            {
                Debug.Log("Get CPU  " + cpuObj.name);
                DataManager.Instance.LoadCPU(cpuObj);
                cpuObj.num += 1;
                DataManager.Instance.SaveCPU(cpuObj);
                randomItemSprite = cpuObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = cpuObj.CPUname;
            }
            startingAt += cpuObj.randomBoxRate;
        }
        for (int i = 4; i < Rams; i++)
        {
            Ram ramObj = Ramlist.transform.GetChild(i).GetComponent<Ram>();
            if (randomNumber >= startingAt && randomNumber < startingAt + ramObj.randomBoxRate)
            {
                Debug.Log("Ram  " + ramObj.name);
                DataManager.Instance.LoadRam(ramObj);
                ramObj.num += 1;
                DataManager.Instance.SaveRam(ramObj);
                randomItemSprite = ramObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = ramObj.RamName;
            }
            startingAt += ramObj.randomBoxRate;
        }
        for (int i = 4; i < GPUs; i++)
        {
            GPU gpuObj = GPUlist.transform.GetChild(i).GetComponent<GPU>();
            if (randomNumber >= startingAt && randomNumber < startingAt + GPUlist.transform.GetChild(i).GetComponent<GPU>().randomBoxRate)
            {
                Debug.Log("GPU  " + gpuObj.name);
                DataManager.Instance.LoadGPU(gpuObj);
                gpuObj.num += 1;
                DataManager.Instance.SaveGPU(gpuObj);
                randomItemSprite = gpuObj.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
                randomItemName = gpuObj.gpuName;
            }
            startingAt += gpuObj.randomBoxRate;
        }
        RandomBoxCanvas.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        RandomBoxCanvas.SetActive(true);
        Image ChestImage = Chest.GetComponent<Button>().image;
        ChestImage.rectTransform.sizeDelta = new Vector2(220, 225);
        ChestImage.sprite = SpecialChest;
    }

    public void OpenChest()
    {
        // chestOpened is set inside ChestOpener and cleared only by CloseChest, so repeated taps
        // during or after the reveal start no further coroutine.
        if (!chestOpened)
        {
            StartCoroutine(ChestOpener());
        }
    }

    IEnumerator ChestOpener()
    {
        chestOpened = true;
        Image ChestImage = Chest.GetComponent<Button>().image;
        if (specialBox)
        {
            ChestImage.rectTransform.sizeDelta = new Vector2(222.6f, 238.35f);
            ChestImage.sprite = SpecialChestOpen;
        }
        else
        {
            ChestImage.rectTransform.sizeDelta = new Vector2(229, 210);
            ChestImage.sprite = ChestOpenSprite;
        }
        yield return new WaitForSeconds(1f);
        // Resizes the chest image to the item sprite's rect size in pixels, so the item shows at
        // its native size.
        ChestImage.rectTransform.sizeDelta = new Vector2(randomItemSprite.rect.width, randomItemSprite.rect.height);
        ChestImage.sprite = randomItemSprite;
        ChestItemName.gameObject.SetActive(true);
        ChestItemName.text = randomItemName;
        CloseButton.SetActive(true);
    }

    public void CloseChest()
    {
        chestOpened = false;
        CloseButton.SetActive(false);
        ChestItemName.gameObject.SetActive(false);
        RandomBoxCanvas.SetActive(false);
    }
}
