using UnityEngine;
using UnityEngine.UI;

public class PlayerLevel: MonoBehaviour {

    public Image expBar;
    public Text LevelText;
    public Text ExpText;
    public long maxEXP;

    //In start set level as 1 if level 0 (for level system)
    //And update ui as level
    void Start()
    {
        // A level of 0 is treated as no saved level yet.
        if(DataManager.Instance.Level == 0)
        {
            DataManager.Instance.Level = 1;
        }
        UpdateLevel_UI();
    }

    void Update()
    {
        maxEXP = MaxEXP(DataManager.Instance.Level);
        UpdateEXP(maxEXP);

        UpdateEXP_UI();
    }

    //max exp setting formula for per level
    public long MaxEXP(int level)
    {
        long result;

        if(level >= 1 && level <= 2)
        {
            result = (long)(2 * Mathf.Pow(level, 2) + (13 * level));
        }
        else if(level >= 3 && level <= 5)
        {
            result = (long)(4 * Mathf.Pow(level, 2) + (7* level));
        }
        else if(level >= 6 && level <= 50)
        {
            if (level % 3 == 0)
            {
                result = (long)((Mathf.Pow(level, 4) + 57 * Mathf.Pow(level, 2)) / 9);
            }
            else
            {
                result = (long)((Mathf.Pow(level, 4) + 55 * Mathf.Pow(level, 2) - 56) / 9);
            }
        }
        else
        {
            int maxEXPOFLV50 = (int)((Mathf.Pow(50, 4) + 55 * Mathf.Pow(50, 2) - 56) / 9);
            result = (long)(maxEXPOFLV50 * Mathf.Pow(1.0548f, (level - 50))); //ratio close to 1 => easy level up.
        }

        return result;
    }

    //Level up as much as the player has the points
    public void UpdateEXP(long maxEXP)
    {
        // Runs every frame and raises at most one level per call. EXP resets to 0, so anything
        // above the threshold is not carried over.
        expBar.fillAmount = (float)DataManager.Instance.EXP / (float)maxEXP;
        if(expBar.fillAmount >= 1)
        {
            DataManager.Instance.Level++;
            DataManager.Instance.EXP = 0;
            UpdateLevel_UI();
            // Each level up grants 3 stat points.
            StatusManager.Instance.StatPoint += 3;
            StatusManager.Instance.UpdateStatusUI();
            SoundManager.sounds.PlaySoundLevelUP();
        }
    }
    
    //show current level
    public void UpdateLevel_UI()
    {
        LevelText.text = " LV " + DataManager.Instance.Level;
    }

    //show current exp point and percentage 
    public void UpdateEXP_UI()
    {
        float percentage = (float)DataManager.Instance.EXP / (float)MaxEXP(DataManager.Instance.Level) * 100f; //calculate the percentage
        ExpText.text = DataManager.Instance.EXP + " / " + MaxEXP(DataManager.Instance.Level) + "  " + percentage.ToString("0.00") + "%"; //example of the form ) 0 / 20  0.00%
    }
}
