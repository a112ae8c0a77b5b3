/*
 * Drives the overclock gauge. A coroutine ticks once a second, filling the gauge by 1/900 while
 * idle and draining it by half while in use, and mirrors the level and mode into DataManager.
 * UseOverclock starts a drain only from a full gauge and may award a daily gem.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OverClock: MonoBehaviour {
    
    public GameObject questManager;

    public Image gauge;

    public static float fillTime = 900f; //15 minutes to fill
    /// <summary>
    /// Mirrored to DataManager.OverclockUsed as 0 or 1, and restored from it in OnEnable.
    /// </summary>
    public static bool overClockUsed;
    public float useTime = 2f; //use 2 seconds to empty gauge

    void Update()
    {
        gauge.fillAmount = DataManager.Instance.Gauge;
        if (gauge.fillAmount >= 1 || overClockUsed)
        {
            gauge.color = new Color32(255,100,100,255);
        }
        else
        {
            gauge.color = new Color32(135, 255, 0, 255);
        }
    }

    void OnEnable()
    {
        gauge.fillAmount = DataManager.Instance.Gauge;
        if(DataManager.Instance.OverclockUsed == 0)
        {
            overClockUsed = false;
        }
        else
        {
            overClockUsed = true;
        }
        StartCoroutine(OverClockFill());
    }
    IEnumerator OverClockFill()
    {
        while (true)
        {
            if (!overClockUsed)
            {
                //if overclock is not used, fill the gauge
                gauge.fillAmount += 1 / fillTime;
                // DataManager.overclock is rewritten on every tick: 1 while filling, 2 while
                // draining.
                DataManager.overclock = 1;
            }
            else 
            {
                //if overclock is being used, empty the gauge in 2 seconds
                gauge.fillAmount -= 1 / useTime;
                DataManager.overclock = 2;
            }

            DataManager.Instance.Gauge = gauge.fillAmount;

            // Image.fillAmount is clamped to 0..1, so from full the gauge goes 1, 0.5, 0 and
            // reaches exactly 0 after two ticks, which ends the overclock.
            if (gauge.fillAmount == 0)
            {
                overClockUsed = false;
                DataManager.Instance.OverclockUsed = 0;
            }

            yield return new WaitForSeconds(1);
        }
    }

    public void UseOverclock()
    {

        if (gauge.fillAmount >= 1 && !overClockUsed)
        {
            overClockUsed = true;
            DataManager.Instance.OverclockUsed = 1;
            // DailyGem values 0 to 5 allow one more gem, so overclocking yields at most 6 per day.
            if (QuestManager.Instance.DailyGem < 6)
            {
                ShopManager.Instance.Gem += 1; //give gem for questing
                QuestManager.Instance.DailyGem += 1;
                FloatingText.Instance.CreateFloatingImage(0);
                questManager.GetComponent<QuestManager>().UpdateUI();
                SoundManager.sounds.PlaySoundCoins();
            }
        }
    }
}
