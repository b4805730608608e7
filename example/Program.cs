// The start: does the engine's part for the first screens. It builds what the splash and the main
// menu scenes hold (scenes are not written), runs frames through the engine stand-in and presses the
// buttons a player would press first.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        Host.SceneBuilder = Build;
        Host.BeginScene("Splash");
        Build("Splash");
        Host.StartScene();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Host.Run(0.5f);
        GameObject.Find("Splash").GetComponent<Splash_Scr>().GoToMainMenu();
        Host.RunFrame(1f / 60f);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Host.RunFrame(1f / 60f);
        Console.WriteLine("Main menu, round: " + GameObject.Find("DayAmnt_Txt").GetComponent<Text>().text);
        GameObject.Find("MainMenu").GetComponent<SaveLoad_Scr>().Save();
        GameObject.Find("MainMenu").GetComponent<MainMenu_Scr>().MainMenu_StartButton_Pressed();
        Host.RunFrame(1f / 60f);
        Console.WriteLine("Scene asked for: " + SceneManager.GetActiveScene().name);
        return 0;
    }

    /// <summary>What each scene holds that its scripts find by name.</summary>
    static void Build(string scene)
    {
        new GameObject("Canvas");
        new GameObject("ScreenCenter_Pos");
        if (scene == "Splash")
        {
            new GameObject("Splash").AddComponent<Splash_Scr>();
        }
        else if (scene == "MainMenu")
        {
            new GameObject("MenuInfo_Txt").AddComponent<Text>();
            new GameObject("DayAmnt_Txt").AddComponent<Text>();
            var audio = new GameObject("Audio_Effects");
            for (int i = 0; i < 15; i++) audio.AddComponent<AudioSource>();
            audio.AddComponent<AudioEffects_Scr>();
            var menu = new GameObject("MainMenu");
            menu.AddComponent<SaveLoad_Scr>();
            menu.AddComponent<MainMenu_Scr>();
        }
    }
}
