/*
 * Plays the main menu through its buttons and checks what each one leaves behind: the loading bar
 * and interstitial on start, the instructions panel, the admin panel's password gate and values,
 * save deletion, and quitting. Each test inherits from Play a fresh main scene on deleted
 * PlayerPrefs, drives it with Press and Wait, and reads results from found objects' texts, saved
 * prefs, the captured error log and the host's running flag.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// Holds a whole typing command rather than a bare password, so it can be passed to Press
    /// beside button names.
    /// </summary>
    const string Password = "type PasswordField ADMIN_PASSWORD_PLACEHOLDER";

    [Fact]
    public void StartFillsTheLoadingImageAndLoadsTheGameWithAnInterstitial()
    {
        Press("StartButton");
        Image loading = Find("LoadingImage").GetComponent<Image>();
        // Samples the fill amount after each of 30 frames; the next assertion needs at least one
        // drop between neighbouring samples, so a bar that only rises or stays still fails.
        float[] fills = Enumerable.Range(0, 30).Select(_ => { Host.Frame(); return loading.fillAmount; }).ToArray();
        Assert.Contains(fills.Zip(fills.Skip(1)), pair => pair.Second < pair.First);
        // The HUD coin text must not exist yet, which shows the game scene loads only after the
        // delay.
        Assert.Null(Find("HUD/Coin"));
        Wait(1.6f);
        Assert.Equal(" COIN : 0", Text("HUD/Coin"));
        Assert.Equal(1, Logged("Admob: interstitial shown"));
    }

    [Fact]
    public void InstructionsOpenAndClose()
    {
        Press("InstructionsButton");
        Assert.NotNull(Find("InstructionsPanel/Instructions"));
        Press("ExitInstruction");
        Assert.Null(Find("InstructionsPanel/Instructions"));
    }

    [Fact]
    public void AdminLoginTakesOnlyTheCodesPassword()
    {
        Press("OpenAdmin", "type PasswordField guess", "Login");
        Assert.Equal("Wrong Password!!", Text("AdminPanel/MessagePanel/Text"));
        Assert.Null(Find("DoneHandling"));
        Press(Password, "Login");
        Assert.Equal("Login!!", Text("AdminPanel/MessagePanel/Text"));
        Assert.NotNull(Find("DoneHandling"));
        Press("ExitAdmin");
        Assert.Null(Find("Login"));
    }

    [Fact]
    public void AdminValuesAreSetWhenTheGameStarts()
    {
        Press("OpenAdmin", Password, "Login", "type CoinField 1234", "type GemField 56", "type LevelField 5", "DoneHandling");
        Assert.Equal("Applied!!", Text("AdminPanel/MessagePanel/Text"));
        // Applying only records the values; the Coin key stays absent until the game scene starts
        // and writes them.
        Assert.False(PlayerPrefs.HasKey("Coin"));
        EnterGame();
        Assert.Equal(1234, Coins);
        Assert.Equal(56, Gems);
        Assert.Equal(" LV 5", Text("HUD/Level"));
        Assert.Equal(12, PlayerPrefs.GetInt("StatPoint"));

        // Started on its own, the game makes a linker that stays.
        Host.Start("GameScene");
        // Lets a directly started game scene run a second before the log is searched for
        // null-reference errors.
        Wait(1f);
        Assert.DoesNotContain("NullReferenceException", Log);
        Assert.NotNull(Find("SceneLinker2"));
    }

    [Fact]
    public void InitGameAndResetButtonDeleteTheSave()
    {
        PlayerPrefs.SetInt("Gem", 9);
        Press("OpenAdmin", Password, "Login", "InitGame");
        Assert.Equal("Game Initialized!!", Text("AdminPanel/MessagePanel/Text"));
        Assert.False(PlayerPrefs.HasKey("Gem"));
        EnterGame();
        PlayerPrefs.SetInt("Gem", 9);
        PlayerPrefs.SetInt("PlayerLevel", 7);
        // Gem is removed outright, while PlayerLevel reads back 1 rather than 7, so the reset
        // writes that key again instead of only deleting it.
        Press("MenuButton", "ResetButton");
        Assert.False(PlayerPrefs.HasKey("Gem"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
    }

    [Fact]
    public void QuitSavesThePlayTimeAndThePrefs()
    {
        EnterGame();
        // Time is stored as DateTime.ToBinary text; seeding a day-old value lets the check below
        // see that quitting overwrote it with the current time.
        PlayerPrefs.SetString("Time", DaysAgo(1));
        PlayerPrefs.SetString("Coin", "77");
        Press("quit");
        Assert.False(Host.Running);
        JsonElement saved = JsonDocument.Parse(File.ReadAllText("PlayerPrefs.json")).RootElement.GetProperty("string");
        Assert.Equal("77", saved.GetProperty("Coin").GetString());
        Assert.True(System.DateTime.Now - System.DateTime.FromBinary(long.Parse(saved.GetProperty("Time").GetString())) < System.TimeSpan.FromMinutes(1));

        // Restarts the menu to check that its exit button also stops the host.
        Host.Start("MainScene");
        Press("ExitButton");
        Assert.False(Host.Running);
    }
}
