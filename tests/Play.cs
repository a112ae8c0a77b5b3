using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example anew on deleted PlayerPrefs and plays it through its commands.
/// </summary>
public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetError(log);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(0);
        Scenes.Register();
        Host.Start("MainScene");
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected int Logged(string line)
    {
        return Log.Split(line).Length - 1;
    }

    /// <summary>
    /// Types each command as the player does; each must find what it presses.
    /// </summary>
    protected static void Press(params string[] commands)
    {
        foreach (string command in commands)
        {
            string screen = Commands.Run(command);
            Assert.DoesNotContain("No active", screen);
            Assert.DoesNotContain("more than one", screen);
        }
    }

    protected static void Wait(float seconds)
    {
        Commands.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
    }

    protected static void EnterGame()
    {
        Press("StartButton");
        Wait(3.1f);
    }

    /// <summary>
    /// The newest active object at that path, or null.
    /// </summary>
    protected static GameObject Find(string path)
    {
        return Commands.Matching(path).LastOrDefault();
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    protected static string Sprite(string path)
    {
        return Find(path).GetComponent<Image>().sprite.name;
    }

    protected static long Coins
    {
        get { return long.Parse(PlayerPrefs.GetString("Coin", "0")); }
    }

    protected static int Gems
    {
        get { return PlayerPrefs.GetInt("Gem"); }
    }

    protected static string DaysAgo(double days)
    {
        return DateTime.Now.AddDays(-days).ToBinary().ToString();
    }
}
