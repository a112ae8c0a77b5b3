/*
 * Checks buying computer parts, placing them on the motherboard and assembling them, with each
 * part's owned count saved under its name plus "_num". Tests seed coins as a string, enter the
 * game, and reach the part lists from the tune screen; Place buys and uses one CPU, Ram and GPU in
 * that order, opening each list from the board. Results are read from the board's rate and message
 * texts, the saved counts, and the income keys a successful assembly writes.
 */
using UnityEngine;
using Xunit;

public class PartsTests : Play
{
    static void Place(string cpu, string ram, string gpu)
    {
        // Each Use follows its Purchase, so the count rises to one and falls back to zero as the
        // part moves onto the board.
        Press("TuneButton", "ChangeCPU", cpu + "/Purchase", cpu + "/Use");
        Press("ChangeRam", ram + "/Purchase", ram + "/Use");
        Press("ChangeGPU", gpu + "/Purchase", gpu + "/Use");
    }

    static int Count(string part)
    {
        return PlayerPrefs.GetInt(part + "_num");
    }

    [Fact]
    public void PartsAreBoughtFromTheirListsForCoins()
    {
        PlayerPrefs.SetString("Coin", "150");
        EnterGame();
        Press("TuneButton", "ChangeCPU");
        Assert.Equal("Coin : 150", Text("CPUCanvas/Coin"));
        // At 150 coins the balance and count show a Dual Core costs 100, so the second press is
        // refused at 50 coins and the count stays 1.
        Press("Dual Core/Purchase", "Dual Core/Purchase");
        Assert.Equal(50, Coins);
        Assert.Equal(1, Count("Dual Core"));
        Assert.Contains("Num : 1", Text("Dual Core/Info"));
        Press("Exit");
        Assert.Null(Find("CPUCanvas/Coin"));
        // Ram and GPU together cost 30, taking the balance from 50 to 20.
        Press("ChangeRam", "2GB Ram/Purchase", "Exit", "ChangeGPU", "1GB GPU/Purchase");
        Assert.Equal(1, Count("2GB Ram"));
        Assert.Equal(1, Count("1GB GPU"));
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void AssemblingSurePartsSetsTheComputer()
    {
        PlayerPrefs.SetString("Coin", "40");
        EnterGame();
        // A Single Core costs at most 10, as the last test buys one with 10, and Ram plus GPU cost
        // 30, so 40 coins cover this set.
        Place("Single Core", "2GB Ram", "1GB GPU");
        Assert.Equal("Assemble Success Rate : 100 + 0%", Text("MotherBoard/Rate"));
        Press("Assemble");
        Assert.Equal("Success!!", Text("MotherBoard/MessagePanel/Text"));
        Assert.Equal("2", PlayerPrefs.GetString("coins_per_click"));
        Assert.Equal(1, PlayerPrefs.GetInt("coins_per_sec"));
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("cur_cpu_coef"));
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("cur_ram_coef"));
        Assert.Contains("CPU : Single Core\nRam : 2GB Ram\nGPU : 1GB GPU", Text("HUD/Computer"));
        Press("CloseCanvas");
        // Parts used in a successful assembly are consumed; closing the board does not return
        // them, unlike the unassembled case below.
        Assert.Equal(0, Count("Single Core"));
    }

    [Fact]
    public void FailedAssemblyLosesThePartsWithoutAShield()
    {
        // 400000 coins cover the top set, whose success rate of 0 with no bonus makes failure
        // certain.
        PlayerPrefs.SetString("Coin", "400000");
        EnterGame();
        Place("Octa Core", "32GB Ram", "16GB GPU");
        Assert.Equal("Assemble Success Rate : 0 + 0%", Text("MotherBoard/Rate"));
        Press("Assemble");
        Assert.Equal("Failed!!", Text("MotherBoard/MessagePanel/Text"));
        Press("CloseCanvas");
        Assert.Equal(0, Count("Octa Core") + Count("32GB Ram") + Count("16GB GPU"));
        // A failed assembly writes no click income.
        Assert.False(PlayerPrefs.HasKey("coins_per_click"));
    }

    [Fact]
    public void ShieldedFailureSpendsAShieldAndGivesThePartsBackOnce()
    {
        PlayerPrefs.SetString("Coin", "400000");
        PlayerPrefs.SetInt("ProtectShield", 1);
        EnterGame();
        Place("Octa Core", "32GB Ram", "16GB GPU");
        // Shield is pressed before Assemble; the failure then spends the one shield and counts all
        // three parts again at once.
        Press("Shield", "Assemble");
        Assert.Equal("Failed!!", Text("MotherBoard/MessagePanel/Text"));
        Assert.Equal(0, PlayerPrefs.GetInt("ProtectShield"));
        Assert.Equal(3, Count("Octa Core") + Count("32GB Ram") + Count("16GB GPU"));
        Press("CloseCanvas");
        // Closing the board afterwards must not return the parts a second time, so the total stays
        // 3.
        Assert.Equal(3, Count("Octa Core") + Count("32GB Ram") + Count("16GB GPU"));
    }

    [Fact]
    public void ClosingTheBoardReturnsPlacedParts()
    {
        PlayerPrefs.SetString("Coin", "10");
        EnterGame();
        Press("TuneButton", "ChangeCPU", "Single Core/Purchase", "Single Core/Use");
        // The slot's sprite takes the placed part's name.
        Assert.Equal("Single Core", Sprite("MotherBoard/CPUSlot"));
        Assert.Equal(0, Count("Single Core"));
        Press("CloseCanvas");
        Assert.Equal(1, Count("Single Core"));
    }
}
