using System;
using PRIDALIN.DQ2;
using UnityEngine;

/// <summary>
/// Does Unity's part for the boot scene: builds its objects (the loading screen and the Game
/// object), runs frames until the loading screen has closed, and prints the screen on the way.
/// </summary>
public static class Program
{
    const int FRAME_CAP = 600;

    public static void Main()
    {
        ScreenLoad screen = Host.Build<ScreenLoad>();
        screen.gameObject.SetActive(true);
        new GameObject("Game").AddComponent<Game>();
        Print("start");

        bool printedMidway = false;
        for (int frame = 0; frame < FRAME_CAP && screen.gameObject.activeSelf; frame++)
        {
            Host.Frame(1f / 60f);
            if (!printedMidway && screen.itemsToLoad > 0 && screen.itemsLoaded * 2 >= screen.itemsToLoad)
            {
                printedMidway = true;
                Print("midway");
            }
        }
        Print(screen.gameObject.activeSelf ? "frame cap reached" : "end: the loading screen has closed");
    }

    static void Print(string title)
    {
        Console.WriteLine("== " + title + " (" + Time.time.ToString("0.00") + "s)");
        Console.Write(Host.Dump());
    }
}
