using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : Scene
{
    [Fact]
    public void J1_Splash_puts_loading_frame_last_under_canvas_and_goes_to_main_menu()
    {
        Host.BeginScene("Splash");
        var canvas = Obj("Canvas");
        Obj("Other", canvas);
        Obj("ScreenCenter_Pos").transform.position = new Vector3(3, 4, 0);
        var splash = Obj("Splash", null, typeof(Splash_Scr)).GetComponent<Splash_Scr>();
        Host.StartScene();
        Time.timeScale = 0;
        Frames(1);
        Assert.Equal(1f, Time.timeScale);

        splash.GoToMainMenu();
        var frame = canvas.transform.GetChild(canvas.transform.childCount - 1);
        Assert.Equal("Loading_frame(Clone)", frame.name);
        Assert.Equal(new Vector3(3, 4, 0), frame.position);
        Frames(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
