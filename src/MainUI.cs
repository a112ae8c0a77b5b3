/*
 * Drives the title screen: the start button shows a looping fill animation and loads GameScene
 * three seconds later with an interstitial ad, while other buttons toggle the instructions and
 * admin panels. A password check in Login reveals HandlePanel, whose coin, gem and level fields
 * DoneHandling parses into the persistent SceneLinker for the game scene to read. Feedback goes
 * through ShowMessage, which puts text in MessagePanel's first child for two seconds; callers tint
 * the panel first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainUI : MonoBehaviour
{
    public GameObject InstructionsPanel;
    public GameObject AdminPanel;
    public GameObject MessagePanel;
    public GameObject HandlePanel;
    public Image LoadingImage;
    public InputField PasswordField;
    public InputField coinField;
    public InputField gemField;
    public InputField levelField;

    public void StartButton()
    {
        // Invoke finds WaitForLoading by its name string, so renaming that method stops the scene
        // load without a compile error.
        Invoke("WaitForLoading", 3f);
        LoadingImage.gameObject.SetActive(true);
        StartCoroutine(AnimateLoadingImage());
    }

    private void WaitForLoading()
    {
        SceneManager.LoadScene("GameScene");
        AdManager.Instance.ShowInterstitial();
    }
    private IEnumerator AnimateLoadingImage()
    {
        // Adds 0.04 per frame and wraps to 0 at 1, so one sweep takes about 25 frames; the loop
        // has no exit of its own and runs until its object is disabled or destroyed, as by the
        // scene load.
        while (true)
        {
            LoadingImage.GetComponent<Image>().fillAmount += 0.04f;
            if (LoadingImage.GetComponent<Image>().fillAmount >= 1)
            {
                LoadingImage.GetComponent<Image>().fillAmount = 0;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    private void OnEnable()
    {
        MessagePanel.SetActive(false);
        HandlePanel.SetActive(false);
    }

    public void ExitButton()
    {
        Application.Quit();
    }

    public void InstructionsButton()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        InstructionsPanel.SetActive(true);
    }

    public void ExitInstruction()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        InstructionsPanel.SetActive(false);
    }

    public void OpenAdmin()
    {
        AdminPanel.SetActive(true);
    }

    public void ExitAdmin()
    {
        AdminPanel.SetActive(false);
    }

    public void Login()
    {
        if (PasswordField.text == "ADMIN_PASSWORD_PLACEHOLDER")
        {
            MessagePanel.GetComponent<Image>().color = new Color32(76, 169, 46, 180);
            StartCoroutine(ShowMessage("Login!!"));
            HandlePanel.transform.SetSiblingIndex(0);
            HandlePanel.SetActive(true);
        }
        else
        {
            Debug.Log("Wrong Password!");
            MessagePanel.GetComponent<Image>().color = new Color32(255, 0, 0, 180);
            StartCoroutine(ShowMessage("Wrong Password!!"));
        }
    }

    public void DoneHandling()
    {
        // Each Parse throws on empty or non-numeric text; fields assigned before the failing one
        // keep their new value, and AdminHandled stays unset.
        SceneLinker.Instance.LinkerCoins = long.Parse(coinField.text);
        SceneLinker.Instance.LinkerGems = int.Parse(gemField.text);
        SceneLinker.Instance.LinkerLevel = int.Parse(levelField.text);
        SceneLinker.Instance.AdminHandled = true;
        MessagePanel.GetComponent<Image>().color = new Color32(76, 169, 46, 180);
        StartCoroutine(ShowMessage("Applied!!"));
    }

    public void InitGame()
    {
        // Removes every PlayerPrefs key, so values such as the shop's Gem and SSDPurchased fall
        // back to their getters' defaults.
        PlayerPrefs.DeleteAll();
        MessagePanel.GetComponent<Image>().color = new Color32(76, 169, 46, 180);
        StartCoroutine(ShowMessage("Game Initialized!!"));
    }

    private IEnumerator ShowMessage(string message)
    {
        MessagePanel.SetActive(true);
        MessagePanel.transform.GetChild(0).GetComponent<Text>().text = message;
        yield return new WaitForSeconds(2f);
        MessagePanel.SetActive(false);
    }
}
