/*
 * Checks level screen controls on a level started through StartLevel, whose optional callback
 * edits the built objects before the scene starts. The tests drive handlers directly and read
 * shared global state: Time.timeScale, PlayerPrefs, the save file, object positions and which
 * objects are active. GameObject.Find returning null shows an object is inactive. Several checks
 * run one extra frame because scene loads and removals are expected to show only then.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelUiTests : SetupScene
{
    [Fact]
    public void J15_Exit_asks_then_No_resumes_and_Yes_loads_the_main_menu()
    {
        StartLevel(1);
        // Opening the ask frame is expected to stop time at 0.
        Press("ExitBtn", Ask.ShowAskFrame);
        Assert.Equal("Exit Game?", TextOf("Ask_txt"));
        Assert.Equal(0f, Time.timeScale);
        Ask.No_Pressed();
        // No is expected to move the frame to Hidden and set the time scale back to 1.
        Assert.Equal(Hidden, GameObject.Find("AskFrame").transform.position);
        Assert.Equal(1f, Time.timeScale);

        // Opened while the player had paused, No leaves the game paused.
        CamMenu.PauseGame();
        Press("ExitBtn", Ask.ShowAskFrame);
        Ask.No_Pressed();
        Assert.Equal(0f, Time.timeScale);
        CamMenu.PauseGame();

        Press("ExitBtn", Ask.ShowAskFrame);
        // Yes is expected to restore the time scale to 1 and show the loading frame, with MainMenu
        // loaded one frame later.
        Ask.Yes_Pressed();
        Assert.Equal(1f, Time.timeScale);
        var canvas = GameObject.Find("Canvas").transform;
        Assert.Equal("Loading_frame(Clone)", canvas.GetChild(canvas.childCount - 1).name);
        Frames(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J16_Pause_toggles_time_joysticks_and_sprite_and_closes_the_guide()
    {
        Sprite pause = new Sprite("pause"), play = new Sprite("play");
        // The sprites are set before the scene starts. The button is then expected to show play
        // while paused and pause while running.
        StartLevel(1, m => { var c = m["CamMenu"].GetComponent<CamMenu_Scr>(); c.pauseSprt = pause; c.playSprt = play; });
        var image = GameObject.Find("PauseBtn").GetComponent<Image>();
        CamMenu.PauseGame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("MoveFrame"));
        Assert.Same(play, image.sprite);
        CamMenu.PauseGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("MoveFrame"));
        Assert.Same(pause, image.sprite);

        // The guide stops time, PauseGame closes it and resumes, and the guide object is gone one
        // frame later.
        CamMenu.GameGuide();
        Assert.NotNull(GameObject.Find("GuideFrame"));
        Assert.Equal(0f, Time.timeScale);
        CamMenu.PauseGame();
        Assert.Equal(1f, Time.timeScale);
        Frames(1);
        Assert.Null(GameObject.Find("GuideFrame"));
        // The three images are expected to turn off in order, 5 frames apart: the first after 5
        // frames, the second after 10 and the third after 15.
        var clones = new[] { 1, 2, 3 }.Select(i => GameObject.Find("Gu_Clone" + i).GetComponent<Image>()).ToArray();
        Assert.True(clones[0].enabled && clones[1].enabled && clones[2].enabled);
        Frames(5);
        Assert.True(!clones[0].enabled && clones[1].enabled);
        Frames(5);
        Assert.True(!clones[1].enabled && clones[2].enabled);
        Frames(5);
        Assert.False(clones[2].enabled);
    }

    [Fact]
    public void J17_Camera_starts_on_the_saved_player_and_held_buttons_zoom_orbit_and_lift_while_paused()
    {
        // The player is expected to start at the "plp" position. The camera begins 5 units above
        // it and 13 units behind it, which is an offset of (−2, 5, −13).
        PlayerPrefsX.SetVector3("plp", new Vector3(2, -1650, 3));
        StartLevel(1, m => m["MainCamera"].transform.position = new Vector3(0, -1645, -10));
        var cam = GameObject.Find("MainCamera");
        var player = GameObject.Find("Player").transform;
        var lens = cam.GetComponent<Camera>();
        Assert.Equal(new Vector3(2, -1650, 3), player.position);
        Assert.Equal(29f, lens.fieldOfView);
        LooksAt(cam.transform, player);

        CamMenu.PauseGame();
        // These buttons are expected to work while time is paused. Zooming in for 80 frames takes
        // the field of view from 29 to between 9.6 and 10, and zooming out returns it to between
        // 29 and 29.4.
        Hold("In", 80);
        Assert.InRange(lens.fieldOfView, 9.6f, 10f);
        Assert.NotNull(GameObject.Find("Gears"));
        Hold("Out", 80);
        Assert.InRange(lens.fieldOfView, 29f, 29.4f);
        var before = cam.transform.position;
        // Orbiting moves the camera but keeps its distance to the player to 3 decimal places, and
        // the camera still looks at the player.
        Hold("Left", 30);
        Assert.NotEqual(before, cam.transform.position);
        Assert.Equal((before - player.position).magnitude, (cam.transform.position - player.position).magnitude, 3);
        LooksAt(cam.transform, player);
        Hold("Up", 200);
        Assert.InRange(cam.transform.position.y, -1640f, -1639f);
        Hold("Down", 400);
        Assert.InRange(cam.transform.position.y, -1654f, -1653f);

        // Releasing hides Gears after a frame, and MoveFrame stays inactive because the game is
        // still paused.
        CamMenu.Cam_BtnsReleased();
        Frames(1);
        Assert.Null(GameObject.Find("Gears"));
        Assert.Null(GameObject.Find("MoveFrame"));
    }

    /// <summary>
    /// Keeps one camera button held for the given number of frames at 1/60 s each.
    /// </summary>
    static void Hold(string button, int frames)
    {
        CamMenu.Cam_BtnsPressed(button);
        Frames(frames);
    }

    static void LooksAt(Transform cam, Transform target)
    {
        // Compares the camera's forward direction with the unit vector to the target, allowing a
        // distance of less than 0.001.
        Assert.True(Vector3.Distance(cam.forward, (target.position - cam.position).normalized) < 1e-3f);
    }

    [Fact]
    public void J17_Camera_follows_a_moving_player_and_hides_and_shows_its_buttons()
    {
        var buttonsAt = new Vector3(10, 20, 0);
        StartLevel(1, m => m["CamButtons"].transform.position = buttonsAt);
        var cam = GameObject.Find("MainCamera").transform;
        var player = GameObject.Find("Player");
        // The offset is measured before the move. After one frame the camera is expected to sit at
        // exactly the player position minus that offset.
        var offset = player.transform.position - cam.position;
        player.GetComponent<PlayerJoystick_Script>().isMoving = true;
        player.transform.position += new Vector3(5, 0, 2);
        Frames(1);
        Assert.Equal(player.transform.position - offset, cam.position);
        LooksAt(cam, player.transform);

        var control = cam.GetComponent<CameraControl_Script>();
        // The reference is kept now, because Find cannot return CamButtons once Hide makes it
        // inactive. Show is expected to bring back the position set in the callback.
        var buttons = GameObject.Find("CamButtons");
        control.Activate_Deactivate_CamButtons("Hide");
        Assert.Null(GameObject.Find("CamButtons"));
        Assert.Equal(Hidden, buttons.transform.position);
        control.Activate_Deactivate_CamButtons("Show");
        Assert.NotNull(GameObject.Find("CamButtons"));
        Assert.Equal(buttonsAt, buttons.transform.position);
        control.Deactivate_Zoom();
        Assert.Null(GameObject.Find("ZoomIn"));
        Assert.Null(GameObject.Find("ZoomOut"));
        control.Activate_Zoom();
        Assert.NotNull(GameObject.Find("ZoomIn"));
        Assert.NotNull(GameObject.Find("ZoomOut"));
    }

    [Fact]
    public void J18_Manager_hides_borders_shows_test_mode_and_the_test_button_toggles_it()
    {
        PlayerPrefs.SetString("Test", string.Empty);
        // The callback adds DebugBtns and a renderer tagged "Border". With "Test" set, the manager
        // is expected to disable that renderer, remove DebugBtns and show TEST: ON.
        StartLevel(1, m => { Obj("DebugBtns"); Obj("Border", null, typeof(MeshRenderer)).tag = "Border"; });
        var manager = Manager.GetComponent<Manager_Scr>();
        Assert.False(GameObject.FindWithTag("Border").GetComponent<Renderer>().enabled);
        Assert.Equal("TEST: ON", TextOf("Test_Txt"));
        Assert.Null(GameObject.Find("DebugBtns"));

        // Toggling off deletes the "Test" key, and Map_0 is loaded after a frame. The next level
        // starts without the key, so the same button turns test mode on.
        manager.TestBtn_Pressed();
        Assert.Equal("TEST: OFF", TextOf("Test_Txt"));
        Assert.False(PlayerPrefs.HasKey("Test"));
        Frames(1);
        Assert.Equal("Map_0", SceneManager.GetActiveScene().name);

        StartLevel(1);
        Manager.GetComponent<Manager_Scr>().TestBtn_Pressed();
        Assert.Equal("TEST: ON", TextOf("Test_Txt"));
        Assert.True(PlayerPrefs.HasKey("Test"));
        Frames(1);
        Assert.Equal("Map_0", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J18_Restart_button_wipes_prefs_and_the_save_and_loads_the_main_menu()
    {
        // Day 4 is expected to leave an "Unlock_Mine" key. Restart then removes both that key and
        // the save file.
        StartLevel(4);
        Assert.True(PlayerPrefs.HasKey("Unlock_Mine"));
        Manager.GetComponent<Manager_Scr>().RestartBtn_Pressed();
        Assert.False(PlayerPrefs.HasKey("Unlock_Mine"));
        Assert.False(File.Exists(Path.Combine(dataDir, "SystemsPart.prt")));
        Frames(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J19_Debug_buttons_delete_the_saved_game_and_ask_to_quit()
    {
        // A save file is written first so its deletion can be checked in a Map_0 scene that holds
        // only the debug buttons.
        Level.Save(7);
        PlayerPrefs.SetString("TutShown", string.Empty);
        Host.BeginScene("Map_0");
        var debug = Obj("DebugBtns", null, typeof(Debug_Btn_Scr)).GetComponent<Debug_Btn_Scr>();
        Host.StartScene();
        debug.DeleteSaveFiles_Btn_Pressed();
        Assert.False(PlayerPrefs.HasKey("TutShown"));
        Assert.False(File.Exists(Path.Combine(dataDir, "SystemsPart.prt")));
        Assert.False(Application.QuitRequested);
        debug.QuitGame_Btn_Pressed();
        Assert.True(Application.QuitRequested);
    }
}
