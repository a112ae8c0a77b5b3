/*
 * Closes its canvas on Exit and rewrites the coin label every frame with group separators, so it
 * tracks coin changes made anywhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPU_UI : MonoBehaviour
{
    
    public GameObject canvas;
    public Text coin;

    public void Exit()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        canvas.SetActive(false);
    }

    void Update()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        coin.text = "Coin : " + DataManager.Instance.Coin.ToString("#,0");
    }

}
