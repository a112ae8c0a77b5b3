/*
 * Exercises the status screen, the gem shop, random boxes, rewarded ads, gem packs and skin
 * customization through their buttons. Each test seeds PlayerPrefs before EnterGame, then presses
 * through the menu and checks gems, saved keys and the texts shown. Shop items are addressed by
 * object names such as "1", "1 (1)" and "2" with a Buy child, and their prices follow from the gem
 * differences asserted after each press. Box draws repeat from run to run because Play seeds
 * Unity's random generator with 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void StatusPointsBuyEachStat()
    {
        PlayerPrefs.SetInt("StatPoint", 8);
        EnterGame();
        // Eight points buy one level in each of four stats, so each upgrade costs two and the
        // counter ends at 0.
        Press("MenuButton", "OpenStatus", "Power Slot/Upgrade", "Critical Slot/Upgrade", "Luck Slot/Upgrade", "Disk Slot/Upgrade");
        Assert.Equal(" Status Point 0", Text("Status Point"));
        Assert.Equal(" Power  LV 1", Text("Power Slot/Level"));
        Assert.Equal(" Critical  LV 1 / 30", Text("Critical Slot/Level"));
        Assert.Equal(" Luck  LV 1 / 30", Text("Luck Slot/Level"));
        Assert.Equal(" Disk  LV 1 / 6", Text("Disk Slot/Level"));
        Assert.Equal("Bonus Per Click +1\nCritical : 2%\nBonus Assemble rate : 1%\nDisk Volume : 1,024", Text("Explanation"));
        Press("Exit");
        Assert.Null(Find("Status Point"));
    }

    [Fact]
    public void StatsStopAtTheirCapsAndNeedTheirCost()
    {
        PlayerPrefs.SetInt("StatPoint", 20);
        PlayerPrefs.SetInt("CriticalPoint", 30);
        PlayerPrefs.SetInt("LuckPoint", 30);
        PlayerPrefs.SetInt("DiskPoint", 6);
        EnterGame();
        // Critical, Luck and Disk already sit at their caps of 30, 30 and 6, so none of these
        // presses spends points.
        Press("MenuButton", "OpenStatus", "Critical Slot/Upgrade", "Luck Slot/Upgrade", "Disk Slot/Upgrade");
        Assert.Equal(20, PlayerPrefs.GetInt("StatPoint"));
        PlayerPrefs.SetInt("StatPoint", 2);
        PlayerPrefs.SetInt("DiskPoint", 0);
        PlayerPrefs.SetInt("LuckPoint", 0);
        // With 2 points a Disk level is still refused, so it costs more than 2; Luck then takes
        // both points, which leaves Power unbought.
        Press("Disk Slot/Upgrade");
        Assert.Equal(0, PlayerPrefs.GetInt("DiskPoint"));
        Press("Luck Slot/Upgrade", "Power Slot/Upgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("LuckPoint"));
        Assert.Equal(0, PlayerPrefs.GetInt("PowerPoint"));

        // Points past a cap go back at two each when the panel closes.
        PlayerPrefs.SetInt("StatPoint", 0);
        // Critical is 3 over its cap and Luck 1 over; the first close clamps Critical and returns
        // 3 × 2 = 6, while Luck is clamped only on the next close, bringing the total to 6 + 2 =
        // 8.
        PlayerPrefs.SetInt("CriticalPoint", 33);
        PlayerPrefs.SetInt("LuckPoint", 31);
        Press("Exit");
        Assert.Equal(30, PlayerPrefs.GetInt("CriticalPoint"));
        Assert.Equal(6, PlayerPrefs.GetInt("StatPoint"));
        Press("MenuButton", "OpenStatus", "Exit");
        Assert.Equal(30, PlayerPrefs.GetInt("LuckPoint"));
        Assert.Equal(8, PlayerPrefs.GetInt("StatPoint"));
    }

    [Fact]
    public void ShopItemsCostGemsAndShowTheirMessages()
    {
        PlayerPrefs.SetInt("Gem", 300);
        PlayerPrefs.SetInt("PowerPoint", 2);
        PlayerPrefs.SetInt("DiskPoint", 1);
        EnterGame();
        Press("MenuButton", "ToShop");
        // Item 3 costs 2 gems, matching the later drop from 172 to 170.
        Assert.Equal("Price : 2", Text("3/Price"));
        // Prices follow from the balance: 300 − 8 = 292 for item 1, then 30 for "1 (1)", 90 for
        // item 2, 2 for item 3 and 100 for item 4.
        Press("1/Buy");
        Assert.Equal(292, Gems);
        Press("1 (1)/Buy");
        Assert.Equal(262, Gems);
        Press("2/Buy");
        Assert.Equal(172, Gems);
        Assert.Equal("SSD installed!!", Text("ShopCanvas/MessagePanel/Text"));
        // A bought SSD greys its Buy button to alpha 150 of 255.
        Assert.Equal((Color)new Color32(255, 255, 255, 150), Find("2/Buy").GetComponent<Image>().color);
        Assert.Contains("\nSSD : ", Text("HUD/Computer"));
        Press("3/Buy");
        Assert.Equal(170, Gems);
        Assert.Equal("Status Initialized", Text("ShopCanvas/MessagePanel/Text"));
        Assert.Equal(5, PlayerPrefs.GetInt("StatPoint"));
        Assert.Equal(0, PlayerPrefs.GetInt("PowerPoint") + PlayerPrefs.GetInt("DiskPoint"));
        Press("4/Buy");
        Assert.Equal(70, Gems);
        Assert.Equal("Protect Shield Purchased!", Text("ShopCanvas/MessagePanel/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("ProtectShield"));
        // AddGem adds 5 gems, 70 to 75, and refreshes the shop's gem text.
        Press("AddGem");
        Assert.Equal("Gems  75", Text("ShopCanvas/Gems"));
    }

    [Fact]
    public void ShopRefusesTooFewGemsAndASecondSSD()
    {
        PlayerPrefs.SetInt("Gem", 99);
        PlayerPrefs.SetInt("SSDPurchased", 2);
        EnterGame();
        // None of these presses changes the 99 gems: item 2 because SSDPurchased marks the SSD as
        // owned, item 4 because it costs 100, and item 3 takes nothing here either.
        Press("MenuButton", "ToShop", "2/Buy", "4/Buy", "3/Buy");
        Assert.Equal(99, Gems);
        PlayerPrefs.SetInt("Gem", 29);
        // Each balance is one gem under its item's price, 29 against 30 and 7 against 8.
        Press("1 (1)/Buy");
        PlayerPrefs.SetInt("Gem", 7);
        Press("1/Buy");
        Assert.Equal(7, Gems);
        // A refused box purchase opens no chest screen.
        Assert.Null(Find("RandomBoxCanvas/Chest"));
    }

    [Fact]
    public void BoxesDrawByRateAndTheSpecialBoxFromTheFifthItemOn()
    {
        string[] fifth = { "Octa Core", "32GB Ram", "16GB GPU" };
        string[] first = { "Single Core", "2GB Ram", "1GB GPU" };
        // Exactly enough for 20 special boxes at 30 and 100 normal boxes at 8.
        PlayerPrefs.SetInt("Gem", 30 * 20 + 8 * 100);
        EnterGame();
        Press("MenuButton", "ToShop");
        for (int i = 0; i < 20; i++)
        {
            Press("1 (1)/Buy");
        }
        // Every special box yields one of the three top parts, so 20 boxes give 20 parts.
        Assert.Equal(20, fifth.Sum(part => PlayerPrefs.GetInt(part + "_num")));
        for (int i = 0; i < 100; i++)
        {
            Press("1/Buy");
        }
        int firstWon = first.Sum(part => PlayerPrefs.GetInt(part + "_num"));
        // Subtracts the 20 special-box parts so that only normal-box wins are counted.
        int fifthWon = fifth.Sum(part => PlayerPrefs.GetInt(part + "_num")) - 20;
        Assert.InRange(firstWon, 30, 60); // rates 90 of 201
        Assert.InRange(fifthWon, 0, 8);   // rates 6 of 201
    }

    [Fact]
    public void ChestOpensAfterASecondToShowTheWonItem()
    {
        PlayerPrefs.SetInt("Gem", 8);
        EnterGame();
        // Three of each part saved, their lists not opened in this run
        RandomBox box = Object.FindObjectOfType<RandomBox>();
        // Seeding every listed part at 3 means the won item must read 4, showing the draw adds to
        // the saved count instead of starting a fresh one.
        foreach (GameObject list in new[] { box.CPUlist, box.Ramlist, box.GPUlist })
        {
            for (int i = 0; i < list.transform.childCount; i++)
            {
                PlayerPrefs.SetInt(list.transform.GetChild(i).name + "_num", 3);
            }
        }
        Press("MenuButton", "ToShop", "1/Buy");
        Assert.Equal("Chest", Sprite("RandomBoxCanvas/Chest"));
        // Pressing the chest swaps to the open sprite at once; the item name appears only after
        // the one-second wait.
        Press("Chest");
        Assert.Equal("Chest Open", Sprite("RandomBoxCanvas/Chest"));
        Assert.Null(Find("RandomBoxCanvas/ItemName"));
        Wait(1f);
        string won = Text("RandomBoxCanvas/ItemName");
        Assert.Equal(won, Sprite("RandomBoxCanvas/Chest"));
        Assert.Equal(4, PlayerPrefs.GetInt(won + "_num"));
        Press("CloseChest");
        Assert.Null(Find("RandomBoxCanvas/Chest"));
    }

    [Fact]
    public void RewardedAdGivesFourGemsThreeSecondsLater()
    {
        EnterGame();
        Press("MenuButton", "ToShop", "GetRewardedAd");
        Assert.Contains("Admob: rewarded video shown", Log);
        Assert.Null(Find("RewardPanel/GetRewardedAd"));
        // Checks both sides of the three-second delay: no gems at 2.8 seconds, four by 3.1.
        Wait(2.8f);
        Assert.Equal(0, Gems);
        Wait(0.3f);
        Assert.Equal(4, Gems);
    }

    [Fact]
    public void GemPacksPayOnlyForACompletedPurchase()
    {
        EnterGame();
        Press("MenuButton", "ToShop", "IAPPanelButton", "gem.45");
        Assert.Contains("IAP: purchase of gem.45 failed: unpaid", Log);
        Assert.Equal(0, Gems);
        // A static switch makes the store complete payments; finally resets it so later tests see
        // unpaid purchases again, which holds because tests run one at a time.
        IAPButton.storePays = true;
        try
        {
            Press("gem.300");
        }
        finally
        {
            IAPButton.storePays = false;
        }
        Assert.Equal(300, Gems);
        Assert.Equal("Gems  300", Text("ShopCanvas/Gems"));
        Press("ExitIAP");
        Assert.Null(Find("gem.45"));
    }

    [Fact]
    public void SkinsAreUnlockedForGemsPreviewedAndAppliedForTheNextRun()
    {
        PlayerPrefs.SetInt("Gem", 100);
        EnterGame();
        Press("MenuButton", "ToCustomize", "Case2");
        // Unlocking Case2 costs 20 gems; the first press only unlocks it, and a second press is
        // needed to preview it.
        Assert.Equal(80, Gems);
        Assert.Null(Find("Case2/Icon/Lock"));
        Assert.Equal("Base Case", Sprite("Preview/Case"));
        Press("Case2");
        Assert.Equal("Case2", Sprite("Preview/Case"));
        Press("Apply");
        Assert.Equal("Successfully Applied!", Text("CustomizeCanvas/Message/Text"));
        Assert.Equal("Case2", Sprite("GameView/Computer/Case"));

        // Restarting the host shows the applied case carries into a new run.
        Host.Start("MainScene");
        EnterGame();
        Assert.Equal("Case2", Sprite("GameView/Computer/Case"));
    }

    [Fact]
    public void ApplyMapsEveryPreviewAndLockedSkinsNeedTheirPrice()
    {
        PlayerPrefs.SetInt("Gem", 290);
        EnterGame();
        // Each skin is pressed twice, unlock then preview; 230 gems go to three unlocks, leaving
        // 60, too few for Keyboard4, so its presses keep Keyboard2 as the preview.
        Press("MenuButton", "ToCustomize", "Monitor3", "Monitor3", "Laptop2", "Laptop2", "Keyboard2", "Keyboard2", "Keyboard4", "Keyboard4");
        Assert.Equal(60, Gems);
        Assert.NotNull(Find("Keyboard4/Icon/Lock"));
        Press("Apply");
        // Case stays at 1 because no case was chosen, while the other three take the numbers in
        // their previewed names.
        Assert.Equal(1, PlayerPrefs.GetInt("CurCase"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurMonitor"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurKeyboard"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurLaptop"));
        Assert.Equal("Monitor3", Sprite("GameView/Computer/Monitor"));
        Assert.Equal("Keyboard2", Sprite("GameView/Computer/Keyboard"));
    }
}
