// The console example that plays Unity's part: it builds MainScene and GameScene from the classes
// of src/ on the engine stand-in, runs the frames and presses what the player types, a command a
// line (see README.md), printing what the screen shows that changed.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Start("MainScene");
        Console.Write(Commands.Changes());
        string line;
        while (Host.Running && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                Console.Write(Commands.Run(line));
            }
        }
        if (Host.Running)
        {
            Application.Quit();
        }
    }
}
