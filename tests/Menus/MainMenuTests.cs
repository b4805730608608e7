/*
 * Builds a small main menu scene and checks how it reads and resets the save file. It covers the
 * day shown with, without and with an unreadable save, starting a game, and the two-press restart
 * and quit prompts with their timeouts. Each MainMenu call rebuilds the scene. The save file in
 * the per-test data folder persists across Host.Reset, so a later MainMenu call reads what an
 * earlier step wrote.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : MenuScene
{
    MainMenu_Scr menu;

    /// <summary>
    /// All objects exist before StartScene, and the one frame run afterwards lets the menu fill
    /// DayAmnt_Txt before the checks.
    /// </summary>
    void MainMenu()
    {
        BeginMenu("MainMenu");
        Txt("MenuInfo_Txt");
        Txt("DayAmnt_Txt");
        Audio();
        menu = Obj("MainMenu", null, typeof(SaveLoad_Scr), typeof(MainMenu_Scr)).GetComponent<MainMenu_Scr>();
        Host.StartScene();
        Frames(1);
    }

    /// <summary>
    /// Returns null when MenuInfo_Txt is missing or inactive, because Find skips inactive objects.
    /// </summary>
    static Text Info() { return GameObject.Find("MenuInfo_Txt")?.GetComponent<Text>(); }

    [Fact]
    public void J2_MainMenu_shows_the_saved_day_or_1_without_a_save()
    {
        MainMenu();
        Assert.Equal("1", TextOf("DayAmnt_Txt"));

        Level.Save(7);
        // Reset starts a new run but leaves the data folder, which only Dispose deletes, so the
        // day 7 save is still there.
        Host.Reset(); // a new run
        MainMenu();
        Assert.Equal("7", TextOf("DayAmnt_Txt"));

        // A save file that holds no saved game reads as no save.
        string path = Application.persistentDataPath + "/SystemsPart.prt";
        // Writes a BinaryFormatter file holding a List<int> at the save path. The file exists but
        // does not hold a saved game, and it is expected to read as day 1 on Map_1.
        using (var f = System.IO.File.Create(path))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, new System.Collections.Generic.List<int> { 7 });
        Host.Reset();
        MainMenu();
        Assert.Equal("1", TextOf("DayAmnt_Txt"));
        Assert.Equal((1, "Map_1"), (Saved().day, Saved().nowMap));
    }

    [Fact]
    public void J3_Start_shows_loading_frame_and_loads_Map_1()
    {
        MainMenu();
        menu.MainMenu_StartButton_Pressed();
        AssertLoads("Map_1");
    }

    [Fact]
    public void J4_RefreshTheGame_asks_then_resets_save_and_prefs()
    {
        Level.Save(9, "Map_4");
        PlayerPrefs.SetInt("Test", 1);
        MainMenu();

        // The first press only asks, so the day 9 save is still unchanged.
        menu.RefreshTheGame();
        Assert.Equal("PRESS AGAIN TO RESTART", TextOf("MenuInfo_Txt"));
        Assert.True(Info().enabled);
        Assert.Equal(9, Saved().day);

        // The second press resets the save to day 1, Map_1 and a best score of 1, and it also
        // deletes every PlayerPrefs key, including "Test".
        menu.RefreshTheGame();
        Assert.Equal("GAME RESTARTED", TextOf("MenuInfo_Txt"));
        Assert.Equal("1", TextOf("DayAmnt_Txt"));
        Assert.False(PlayerPrefs.HasKey("Test"));
        var s = Saved();
        Assert.Equal((1, "Map_1", 1), (s.day, s.nowMap, s.bestScore));

        // The message is still shown at 1.5 s and cleared by 1.8 s, so it lasts somewhere between
        // those two times.
        Host.Run(1.5f);
        Assert.Equal("GAME RESTARTED", Info().text);
        Host.Run(0.3f);
        Assert.Equal("", Info().text);
        Assert.False(Info().enabled);
    }

    [Fact]
    public void J5_Quit_asks_then_quits()
    {
        MainMenu();
        // The first press only asks and does not request a quit.
        menu.Quit_Btn_Pressed();
        Assert.Equal("PRESS AGAIN TO EXIT GAME", TextOf("MenuInfo_Txt"));
        Assert.False(Application.QuitRequested);

        menu.Quit_Btn_Pressed();
        Assert.True(Application.QuitRequested);
        Assert.False(Info().enabled);
    }

    [Fact]
    public void J6_GuideScene_shows_loading_frame_and_loads_the_guide_scene()
    {
        MainMenu();
        menu.GuideScene();
        AssertLoads("1_GuideSetUp");
    }

    [Fact]
    public void Prompts_expire_after_their_delay_and_one_prompt_cancels_the_other()
    {
        // After 1.8 s the restart prompt has expired, so the next press asks again instead of
        // confirming, and no save file is written.
        MainMenu();
        menu.RefreshTheGame();
        Host.Run(1.8f);
        Assert.False(Info().enabled);
        menu.RefreshTheGame();
        Assert.Equal("PRESS AGAIN TO RESTART", Info().text);
        Assert.False(System.IO.File.Exists(Application.persistentDataPath + "/SystemsPart.prt"));

        // Each prompt replaces the other, and the restart prompt shown here is still up 1.5 s
        // later.
        menu.Quit_Btn_Pressed();
        Assert.Equal("PRESS AGAIN TO EXIT GAME", Info().text);
        menu.RefreshTheGame();
        Assert.Equal("PRESS AGAIN TO RESTART", Info().text);
        Host.Run(1.5f);
        Assert.True(Info().enabled);

        // 1.4 s after this quit prompt the text is off, so the next quit press only asks again and
        // does not quit.
        menu.Quit_Btn_Pressed();
        Host.Run(1.4f);
        Assert.False(Info().enabled);
        menu.Quit_Btn_Pressed();
        Assert.False(Application.QuitRequested);
    }
}
