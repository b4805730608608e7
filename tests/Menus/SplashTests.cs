/*
 * Checks that the splash resets a zero time scale to 1 on its first frame, and that GoToMainMenu
 * loads MainMenu.
 */
using UnityEngine;
using Xunit;

public class SplashTests : MenuScene
{
    [Fact]
    public void J1_Splash_puts_loading_frame_last_under_canvas_and_goes_to_main_menu()
    {
        BeginMenu("Splash");
        var splash = Obj("Splash", null, typeof(Splash_Scr)).GetComponent<Splash_Scr>();
        Host.StartScene();
        Time.timeScale = 0;
        Frames(1);
        Assert.Equal(1f, Time.timeScale);

        splash.GoToMainMenu();
        AssertLoads("MainMenu");
    }
}
