/*
 * Spawns short-lived popups that show coin amounts and gem images near the computer, laptop or
 * overclock icon. Callers pass a mode that picks the formula, colour, parent and position. The
 * numbers are recomputed here from DataManager, StatusManager and Laptop.curCoef, so they match
 * what a caller paid only when both use the same formula. Each popup destroys itself after a fixed
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    /// <summary>
    /// Anchors and prefabs: popups are placed relative to these objects, and floatingText must have
    /// a Text on its first child.
    /// </summary>
    public GameObject computer;
    public GameObject overClockImage;
    public GameObject laptop;
    public GameObject floatingText;
    public GameObject floatingImage;

    #region SINGLETON

    private static FloatingText instance;

    public static FloatingText Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<FloatingText>();

                if (instance == null)
                {
                    var container = new GameObject("FloatingText2");
                    instance = container.AddComponent<FloatingText>();
                }
            }

            return instance;
        }
    }
    #endregion

    public void CreateFloatingImage(int mode)
    {
        GameObject FloatingImage = Instantiate(floatingImage);
        FloatingImage.transform.SetParent(overClockImage.transform);
        // The image is always parented to the overclock image; mode 0 places it 40 units above
        // that image, mode 1 puts it 201 to 250 units left of the computer, and other modes keep
        // the instantiated position.
        if (mode == 0)
        {
            FloatingImage.transform.position = new Vector2(overClockImage.transform.position.x, overClockImage.transform.position.y + 40f);
        }
        else if (mode == 1)
        {
            FloatingImage.transform.position = new Vector2(computer.transform.position.x + Random.Range(-250, -200), computer.transform.position.y + 120f);
        }
        // Removed after 1.4 s.
        Destroy(FloatingImage, 1.4f);
    }

    //mode 0 : by tapping
    //mode 1 : by 1Sec
    //mode 2 : laptop by 0.5Sec
    //mode 3 : disk
    public void CreateFloatingText(int mode)
    {
        GameObject FloatingTx = Instantiate(floatingText);
                
        if (mode == 0)
        {
            // Tap value is (CoinPerClick + PowerPoint) × CurCPUcoef × Laptop.curCoef, doubled for
            // overclock or a critical hit: 5 + 3 with coefficients 1.5 and 1 shows 12, or 24 in
            // red.
            if (DataManager.overclock == 2 || StatusManager.critical == true)
            {
                FloatingTx.transform.GetChild(0).GetComponent<Text>().text = ((int)((DataManager.Instance.CoinPerClick + StatusManager.Instance.PowerPoint) * DataManager.Instance.CurCPUcoef * Laptop.curCoef * 2)).ToString();
                FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 100, 100, 255);
            }
            else
            {
                FloatingTx.transform.GetChild(0).GetComponent<Text>().text = ((int)((DataManager.Instance.CoinPerClick + StatusManager.Instance.PowerPoint) * DataManager.Instance.CurCPUcoef * Laptop.curCoef)).ToString();
                FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(62, 255, 0, 255);
            }
            FloatingTx.transform.SetParent(computer.transform.parent);
            // Integer Random.Range gives -17 to 16, spreading stacked popups sideways; 180 lifts
            // them above the computer.
            FloatingTx.transform.position = new Vector2(computer.transform.position.x+Random.Range(-17,17), computer.transform.position.y + 180);
        }

        else if (mode == 1)
        {   
            // Passive value uses CurRamcoef instead of the CPU coefficient and is doubled only for
            // overclock.
            if (DataManager.overclock == 2)
            {
                FloatingTx.transform.GetChild(0).GetComponent<Text>().text = ((int)(DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef * Laptop.curCoef*2)).ToString();
                FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 255, 255, 255);
            }
            else
            {
                FloatingTx.transform.GetChild(0).GetComponent<Text>().text = ((int)(DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef * Laptop.curCoef)).ToString();
                FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 206, 0, 255);
            }
            
            FloatingTx.transform.SetParent(computer.transform.parent);
            FloatingTx.transform.position = new Vector2(computer.transform.position.x + Random.Range(-17, 17), computer.transform.position.y + 180);
        }

        else if (mode == 2)
        {
            // Half the passive value, matching the laptop loop's payment every 0.5 s.
            FloatingTx.transform.GetChild(0).GetComponent<Text>().text = ((int)(DataManager.Instance.CoinPerSec * DataManager.Instance.CurRamcoef * Laptop.curCoef/2)).ToString();
            FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 206, 0, 255);
            FloatingTx.transform.SetParent(laptop.transform);
            FloatingTx.transform.position = new Vector2(laptop.transform.position.x + Random.Range(-17, 17), laptop.transform.position.y + 180f);
        }

        else
        {
            // Any mode above 2 shows the current saved store, so callers must do this before
            // clearing CurSaved.
            FloatingTx.transform.GetChild(0).GetComponent<Text>().text = (DataManager.Instance.CurSaved).ToString();
            FloatingTx.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 150, 255, 255);
            FloatingTx.transform.SetParent(computer.transform.parent);
            FloatingTx.transform.position = new Vector2(computer.transform.position.x + Random.Range(-17, 17), computer.transform.position.y + 180);            
        }
        // Removed after 1.07 s.
        Destroy(FloatingTx, 1.07f);
    }
}
