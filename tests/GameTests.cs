using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void TapAddsCoinsExpGaugeAndSometimesAGem()
    {
        EnterGame();
        float gauge = PlayerPrefs.GetFloat("gauge");
        UnityEngine.Random.InitState(146); // its first draw is the one in 1000
        Press("Computer");
        Assert.Equal(1, Coins);
        Assert.Equal("1", PlayerPrefs.GetString("EXP"));
        Assert.Equal(1, Gems);
        Assert.NotNull(Find("HUD/UseOverclock/FloatingImage(Clone)/Gem"));
        Assert.Equal("1", Text("GameView/FloatingText(Clone)/Text"));
        // The gauge is expected to rise by exactly 1/900, the same step as one second of filling
        // in GaugeFillsInFifteenMinutes; the last argument compares to five decimal places.
        Assert.Equal(gauge + 1f / 900f, PlayerPrefs.GetFloat("gauge"), 5);
    }

    [Fact]
    public void TapValueTakesPowerCoefsAndOneDoubleFromCriticalOrOverclock()
    {
        PlayerPrefs.SetString("coins_per_click", "10");
        PlayerPrefs.SetInt("PowerPoint", 2);
        PlayerPrefs.SetFloat("cur_cpu_coef", 2f);
        PlayerPrefs.SetInt("Laptop_level", 1);
        PlayerPrefs.SetInt("CriticalPoint", -1);
        PlayerPrefs.SetFloat("gauge", 1f);
        EnterGame();
        Press("Computer");
        // The product is 28.8, and 28 is expected, so the fraction is dropped; CriticalPoint -1
        // gives a plain tap, whose text is green.
        Assert.Equal(28, Coins); // (10 + 2) x 2 x 1.2
        Assert.Equal((Color)new Color32(62, 255, 0, 255), Find("GameView/FloatingText(Clone)/Text").GetComponent<Text>().color);
        PlayerPrefs.SetInt("CriticalPoint", 99);
        Press("Computer");
        // 57 rather than 56 means the doubling is applied to 28.8, giving 57.6, before the
        // fraction is dropped; a critical tap is shown in red.
        Assert.Equal(28 + 57, Coins);
        Assert.Equal((Color)new Color32(255, 100, 100, 255), Find("GameView/FloatingText(Clone)/Text").GetComponent<Text>().color);
        Press("UseOverclock");
        Wait(1f);
        Press("Computer");
        // With overclock running as well as the critical chance, the tap still adds 57, so only
        // one of the two doubles counts.
        Assert.Equal(28 + 57 + 57, Coins);
    }

    [Fact]
    public void PassiveIncomeAddsFourTimesASecondAndTheLaptopHalfEveryHalfSecond()
    {
        PlayerPrefs.SetInt("coins_per_sec", 10);
        PlayerPrefs.SetFloat("cur_ram_coef", 2f);
        EnterGame();
        long before = Coins;
        Wait(1f);
        // 10 x 2, and nothing from a laptop not bought yet
        Assert.Equal(4 * 20, Coins - before);
        Assert.Equal("20", Text("GameView/FloatingText(Clone)/Text"));
        Assert.Null(Find("GameView/Laptop/FloatingText(Clone)/Text"));

        PlayerPrefs.SetInt("Laptop_level", 1);
        // Host.Start removes every object, kept ones too, so the scene is rebuilt and reads the
        // new Laptop_level.
        Host.Start("MainScene");
        EnterGame();
        before = Coins;
        Wait(1f);
        // 10 x 2 x 1.2, the first laptop's coefficient
        Assert.Equal(4 * 24 + 2 * 12, Coins - before);
        Assert.Equal("24", Text("GameView/FloatingText(Clone)/Text"));
        Assert.Equal("12", Text("GameView/Laptop/FloatingText(Clone)/Text"));
    }

    [Fact]
    public void DiskStoresTheCoinsEarnedAwayAndPaysThemOut()
    {
        PlayerPrefs.SetInt("coins_per_sec", 10);
        // This is 100 seconds ago, as a fraction of a day; at 10 coins a second that is about 1000
        // stored, and the upper bound leaves room for a little more elapsed time.
        PlayerPrefs.SetString("Time", DaysAgo(100.0 / 86400));
        EnterGame();
        int saved = PlayerPrefs.GetInt("CurSaved");
        Assert.InRange(saved, 1000, 1020);
        // Entering with coins stored away shows one interstitial, and paying them out below shows
        // a second.
        Assert.Equal(1, Logged("Admob: interstitial shown"));
        long before = Coins;
        Press("DiskButton");
        Assert.Equal(0, PlayerPrefs.GetInt("CurSaved"));
        // The +20 allows for passive income that arrives in the same frames as the payout.
        Assert.InRange(Coins - before, saved, saved + 20);
        Assert.Contains(Commands.Matching("GameView/FloatingText(Clone)/Text"), text => text.GetComponent<Text>().text == saved.ToString());
        Assert.Equal(2, Logged("Admob: interstitial shown"));
    }

    [Fact]
    public void DiskStoreIsDoubledBySSDAndCappedByTheDiskLevel()
    {
        PlayerPrefs.SetInt("coins_per_sec", 10);
        PlayerPrefs.SetInt("SSDPurchased", 2);
        PlayerPrefs.SetString("Time", DaysAgo(100.0 / 86400));
        EnterGame();
        // Two SSDs double the roughly 1000 coins of 100 seconds away.
        Assert.InRange(PlayerPrefs.GetInt("CurSaved"), 2000, 2040);

        PlayerPrefs.SetInt("DiskPoint", 1);
        PlayerPrefs.SetString("Time", DaysAgo(1));
        Host.Start("MainScene");
        EnterGame();
        // A day away at 10 a second would be 864000, far above the cap, so CurSaved is exactly the
        // cap for DiskPoint 1, 1024 x 10.
        Assert.Equal(1024 * 10, PlayerPrefs.GetInt("CurSaved"));
    }

    [Fact]
    public void FullOverclockDoublesIncomeForTwoSecondsAndGivesTheDailyGem()
    {
        PlayerPrefs.SetFloat("gauge", 1f);
        PlayerPrefs.SetInt("coins_per_sec", 10);
        EnterGame();
        Press("UseOverclock");
        Assert.Equal(1, Gems);
        Press("MenuButton", "ToQuest");
        Assert.StartsWith("Daily Gem 1 / 6", Text("Gem Quest"));
        Wait(1f);
        long before = Coins;
        Wait(0.5f);
        // Two doubled ticks of 10 x 2
        Assert.Equal(2 * 20, Coins - before);
        Wait(3f);
        // After 4.5 seconds in all, the two-second overclock has ended and its multiplier is back
        // to 1.
        Assert.Equal(1, DataManager.overclock);
        Assert.Equal(0, PlayerPrefs.GetInt("OverclockUsed"));
    }

    [Fact]
    public void GaugeFillsInFifteenMinutes()
    {
        EnterGame();
        Wait(890f);
        Press("UseOverclock");
        Assert.Equal(0, PlayerPrefs.GetInt("OverclockUsed"));
        Wait(12f);
        // 890 seconds left the gauge short of full; 12 more make 902, past the 900 that fill it,
        // so this press uses the overclock.
        Press("UseOverclock");
        Assert.Equal(1, PlayerPrefs.GetInt("OverclockUsed"));

        // Hidden and shown again, the gauge still drains and fills.
        GameObject overclock = Find("UseOverclock");
        // The host drops the coroutines of behaviours whose object goes inactive, so this checks
        // that the gauge still drains and fills after it is shown again.
        overclock.SetActive(false);
        overclock.SetActive(true);
        Wait(3f);
        Assert.Equal(0, PlayerPrefs.GetInt("OverclockUsed"));
        float drained = PlayerPrefs.GetFloat("gauge");
        Wait(2f);
        // Two seconds at 1/900 of a full gauge a second.
        Assert.Equal(drained + 2f / 900f, PlayerPrefs.GetFloat("gauge"), 5);
    }

    [Fact]
    public void OverclockGivesNoGemPastSixADay()
    {
        PlayerPrefs.SetFloat("gauge", 1f);
        // Six is the daily limit shown as "Daily Gem x / 6".
        PlayerPrefs.SetInt("DailyGem", 6);
        EnterGame();
        Press("UseOverclock");
        Assert.Equal(1, PlayerPrefs.GetInt("OverclockUsed"));
        Assert.Equal(0, Gems);
    }

    [Fact]
    public void DailyQuestShowsTheCountAndStartsAgainOnANewDay()
    {
        PlayerPrefs.SetInt("DailyGem", 3);
        EnterGame();
        Press("MenuButton", "ToQuest");
        Assert.StartsWith("Daily Gem 3 / 6", Text("Gem Quest"));

        // A saved time a day back makes this a new day, and the count starts again at 0.
        PlayerPrefs.SetString("Time", DaysAgo(1));
        Host.Start("MainScene");
        EnterGame();
        Press("MenuButton", "ToQuest");
        Assert.StartsWith("Daily Gem 0 / 6", Text("Gem Quest"));
    }

    [Fact]
    public void ReachingMaxExpRaisesTheLevelAndGivesThreePoints()
    {
        PlayerPrefs.SetString("EXP", "14");
        EnterGame();
        // 14 of MaxEXP(1), which is 15, gives 93.33 percent.
        Assert.Equal("14 / 15  93.33%", Text("HUD/EXP"));
        Press("Computer");
        // One tap adds 1 EXP, as in the first test, which reaches 15, so the level rises and EXP
        // starts again at 0.
        Assert.Equal(" LV 2", Text("HUD/Level"));
        Assert.Equal("0", PlayerPrefs.GetString("EXP"));
        Assert.Equal(3, PlayerPrefs.GetInt("StatPoint"));
        Assert.Contains("AudioSource plays LevelUP", Log);
    }

    [Fact]
    public void MaxExpFollowsTheFormulaOfEachRange()
    {
        EnterGame();
        PlayerLevel level = Object.FindObjectOfType<PlayerLevel>();
        Assert.Equal(15, level.MaxEXP(1));
        Assert.Equal(57, level.MaxEXP(3));
        Assert.Equal(372, level.MaxEXP(6));
        Assert.Equal(560, level.MaxEXP(7));
        Assert.Equal(709716, level.MaxEXP(50));
        Assert.Equal(1210001, level.MaxEXP(60));
    }

    [Fact]
    public void LaptopIsBoughtFromLevelFifty()
    {
        PlayerPrefs.SetInt("PlayerLevel", 50);
        PlayerPrefs.SetString("Coin", "100");
        EnterGame();
        Assert.Null(Find("GameView/Laptop/LaptopImage"));
        Press("MenuButton", "ToUpgrade", "UpgradeLaptop");
        // The first laptop costs all 100 coins, and the next level is shown at 150.
        Assert.Equal(0, Coins);
        Assert.NotNull(Find("GameView/Laptop/LaptopImage"));
        Assert.Equal("Upgrade", Text("UpgradeLaptop/Label"));
        Assert.Contains("LV 2 Cost : 150", Text("Laptop Cost"));
    }

    [Fact]
    public void LaptopNeedsTheLevelFirstThenTheCoins()
    {
        PlayerPrefs.SetInt("PlayerLevel", 49);
        PlayerPrefs.SetString("Coin", "1000");
        EnterGame();
        Press("MenuButton", "ToUpgrade", "UpgradeLaptop");
        // With 1000 coins but level 49, the level is checked first; then 99 coins fall one short
        // of the 100 cost, and nothing is spent or bought.
        Assert.Contains("Not Enough Level", Log);
        PlayerPrefs.SetInt("PlayerLevel", 50);
        PlayerPrefs.SetString("Coin", "99");
        Press("UpgradeLaptop");
        Assert.Contains("Not Enough Coins", Log);
        Assert.Equal(99, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Laptop_level"));
    }

    [Fact]
    public void MenusOpenAndCloseAndTheMainMenuLeadsBackToTheSameGame()
    {
        PlayerPrefs.SetString("Coin", "1234");
        EnterGame();
        // The coin count is shown with a thousands separator.
        Assert.Equal(" COIN : 1,234", Text("HUD/Coin"));
        Assert.Equal("Per Click  : 1", Text("HUD/PerClick"));
        Assert.Equal("Per Sec : 0 x 4", Text("HUD/PerSec"));
        Press("OpenState");
        Assert.Equal("CPU Coef : 1\nRam Coef : 1", Text("StateCanvas/Coefs"));
        Assert.Equal("Disk : 512 x 0 x 1", Text("StateCanvas/Disk"));
        Press("ExitState");
        Assert.Null(Find("StateCanvas/Coefs"));
        Press("TuneButton");
        Assert.NotNull(Find("MotherBoard/Rate"));
        Press("CloseCanvas");
        Assert.Null(Find("MotherBoard/Rate"));
        // Each tuple names the menu button that opens a screen, the button that closes it and an
        // object that exists only while that screen is open.
        foreach ((string open, string close, string shown) in new[] { ("ToQuest", "ExitQuest", "Gem Quest"), ("ToUpgrade", "ExitUpgrade", "Laptop Cost"), ("ToShop", "BackToGameButton", "ShopCanvas/Gems"), ("ToCustomize", "Exit", "CustomizeCanvas/Gems") })
        {
            Press("MenuButton", open);
            Assert.NotNull(Find(shown));
            Assert.Null(Find("MenuSlots/ToMenu"));
            Press(close);
            Assert.Null(Find(shown));
        }
        // A second press of MenuButton closes the menu slots again.
        Press("MenuButton", "MenuButton");
        Assert.Null(Find("MenuSlots/ToMenu"));
        Press("MenuButton", "ToMenu");
        Assert.Null(Find("HUD/Coin"));
        EnterGame();
        Assert.Equal(" COIN : 1,234", Text("HUD/Coin"));
    }

    [Fact]
    public void ScenesPlayTheirMusicAndButtonsTheirSounds()
    {
        // The main menu's music is logged before EnterGame, so it starts when the first scene
        // loads.
        Assert.Contains("AudioSource plays MainBGM", Log);
        EnterGame();
        Assert.Contains("AudioSource plays CokeBGM", Log);
        Assert.DoesNotContain("ButtonClick", Log);
        Press("MenuButton");
        Assert.Contains("AudioSource plays ButtonClick", Log);
        Press("Computer");
        Assert.Contains("AudioSource plays Coins", Log);
    }

    [Fact]
    public void ShopAndCustomizeShowABannerAndAnInterstitial()
    {
        EnterGame();
        Press("MenuButton", "ToShop", "BackToGameButton", "MenuButton", "ToCustomize");
        Assert.Equal(2, Logged("Admob: banner defaultBanner"));
        // Two interstitials come from opening the shop and the customize screen; the third is
        // counted before them.
        Assert.Equal(1 + 2, Logged("Admob: interstitial shown"));
    }
}
