/*
 * Handles one click: plays a sound, rolls a one-in-a-thousand gem drop, rolls a critical, and
 * fills the overclock gauge unless overclock is in use. It then adds the same computed amount to
 * both Coin and EXP.
 */
using UnityEngine;

public class Clicker : MonoBehaviour
{
    public void Clicked()
    {
        SoundManager.sounds.PlaySoundCoins();

        int ran = Random.Range(0, 1000);
        if(ran == 0)
        {
            ShopManager.Instance.Gem++;
            FloatingText.Instance.CreateFloatingImage(1);
            SoundManager.sounds.PlaySoundCoins();
        }

        int addValue = 1;

        // Both bounds are int, so the roll is an integer from 0 to 99; with CriticalPoint 10,
        // rolls 0 to 10 count, which is 11 in 100.
        float num = Random.Range(0, 100);

        if (num <= StatusManager.Instance.CriticalPoint) //해당 범위 안에 있으면 크리티컬
        {
            StatusManager.critical = true;
            // A critical doubles the gain only when overclock is 1; otherwise it adds nothing
            // extra.
            if(DataManager.overclock == 1)
            {
                addValue = 2;
            }
            else
            {
                addValue = 1;
            }

        }
        else
        {
            StatusManager.critical = false;
            addValue = 1; //크리티컬 아니면 1 추가
        }


        FloatingText.Instance.CreateFloatingText(0);

        if (!OverClock.overClockUsed)
        {
            DataManager.Instance.Gauge += 1f / OverClock.fillTime;
        }

        // With CoinPerClick 5, PowerPoint 3, CPU coefficient 2, laptop and overclock factors 1 and
        // a critical, the amount is 8 × 2 × 2 = 32; any fraction is dropped by the long cast.
        long addCoin = (long)((DataManager.Instance.CoinPerClick + StatusManager.Instance.PowerPoint) * DataManager.Instance.CurCPUcoef * Laptop.curCoef * DataManager.overclock * addValue);
        DataManager.Instance.Coin += addCoin;
        DataManager.Instance.EXP += addCoin;
    }


}
