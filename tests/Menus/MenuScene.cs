using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>What the menu scenes share: the saved game, the canvas the loading frame goes under, and
/// the check that a button shows that frame and changes the scene.</summary>
public abstract class MenuScene : Scene
{
    /// <summary>The save file as a new SaveLoad_Scr reads it.</summary>
    protected static SaveLoad_Scr Saved() { return new GameObject("Reader").AddComponent<SaveLoad_Scr>(); }

    /// <summary>Starts a scene with "Canvas" (one child already) and "ScreenCenter_Pos".</summary>
    protected static void BeginMenu(string scene)
    {
        Host.BeginScene(scene);
        Obj("Other", Obj("Canvas"));
        Obj("ScreenCenter_Pos").transform.position = new Vector3(3, 4, 0);
    }

    /// <summary>The loading frame is last under "Canvas" at "ScreenCenter_Pos"; the next frame is the new scene.</summary>
    protected static void AssertLoads(string scene)
    {
        var canvas = GameObject.Find("Canvas").transform;
        var frame = canvas.GetChild(canvas.childCount - 1);
        Assert.Equal("Loading_frame(Clone)", frame.name);
        Assert.Equal(new Vector3(3, 4, 0), frame.position);
        Frames(1);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
