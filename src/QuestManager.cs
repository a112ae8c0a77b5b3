/*
 * Shows the player's daily gem progress, a count kept in PlayerPrefs under DailyGem out of 6, in
 * gemQuestText each time the object is enabled. Instance returns the scene's QuestManager,
 * creating a new GameObject with one if none is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    private static QuestManager instance;
    private void OnEnable()
    {
        UpdateUI();
    }

    public Text gemQuestText;

    public static QuestManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuestManager>();
                if(instance == null)
                {
                    GameObject container = new GameObject("QuestManager2");
                    instance = container.AddComponent<QuestManager>();
                }
            }
            return instance;
        }
    }

    public void UpdateUI()
    {
        gemQuestText.text = "Daily Gem " + DailyGem + " / 6\n\nInfinite Quest :\nCan get a gem 0.1% on each tap, 0.025% on each auto tap";
    }

    public int DailyGem
    {
        get
        {
            // An absent key reads as 0, the same default GetInt would give.
            if (!PlayerPrefs.HasKey("DailyGem"))
            {
                return 0;
            }
            return PlayerPrefs.GetInt("DailyGem", 0);
        }
        set
        {
            PlayerPrefs.SetInt("DailyGem", value);
        }
    }
    
}
