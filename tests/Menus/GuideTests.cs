/*
 * Checks the guide frame loaded from Resources. In the guide scene the tests expect it to become
 * the last child of Canvas at ScreenCenter_Pos, with page buttons and item description buttons
 * switching which page shows. Closing it from that scene loads the main menu. Opened from a
 * level's CamMenu, the guide stops time, and closing it restores time and the joystick frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuideTests : MenuScene
{
    /// <summary>
    /// The prefab is loaded only after the scene has started. The test then expects Guide_Scr
    /// itself to have moved the new object under Canvas.
    /// </summary>
    static Guide_Scr OpenGuide(string scene)
    {
        BeginMenu(scene);
        Host.StartScene();
        return ((GameObject)Object.Instantiate(Resources.Load("1_CanvasResource/GuideFrame"))).GetComponent<Guide_Scr>();
    }

    /// <summary>The numbers of the guide pages that show.</summary>
    static int[] Shown() { return Enumerable.Range(1, 11).Where(i => GameObject.Find("Guide_" + i) != null).ToArray(); }
    static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

    [Fact]
    public void J8_Guide_pages_item_descriptions_and_close_in_the_guide_scene()
    {
        var guide = OpenGuide("1_GuideSetUp");
        var canvas = GameObject.Find("Canvas").transform;
        // BeginMenu already put "Other" under Canvas, so the guide being the last child shows it
        // was added after "Other".
        Assert.Same(guide.transform, canvas.GetChild(canvas.childCount - 1));
        Assert.Equal(new Vector3(3, 4, 0), guide.transform.position);
        Assert.Equal(new[] { 1 }, Shown());

        // Press selects Guide_Btn_3 before calling Guide_Content, and page 3 is then expected to
        // be the only active page, with the GuideSelect marker on its button.
        Press("Guide_Btn_3", guide.Guide_Content);
        Assert.Equal(new[] { 3 }, Shown());
        Assert.Equal(Pos("Guide_Btn_3"), Pos("GuideSelect"));

        // The item button name "TurretBtn" is expected to open page 6 with the turret name, text
        // and sprite.
        guide.ItemsDescription_ShowPage("TurretBtn");
        Assert.Equal(new[] { 6 }, Shown());
        Assert.Equal(Pos("Guide_Btn_6"), Pos("GuideSelect"));
        Assert.Equal("TURRET", TextOf("ItemName_txt"));
        Assert.StartsWith("*10 Shots", TextOf("ItemDesc_txt"));
        Assert.Equal("ItDesc_Turret", GameObject.Find("Item_Image").GetComponent<Image>().sprite.name);

        Press("ItDesc_Bait_Btn", guide.Items_Show);
        Assert.Equal("BAIT", TextOf("ItemName_txt"));
        Assert.StartsWith("*Lures", TextOf("ItemDesc_txt"));
        Assert.Equal("ItDesc_Bait", GameObject.Find("Item_Image").GetComponent<Image>().sprite.name);

        guide.CloseGuide();
        AssertLoads("MainMenu");

        // Saves day 1 and builds Map_1, so the same guide is opened here from the level's CamMenu.
        Level.Start(1);
        GameObject.Find("CamMenu").GetComponent<CamMenu_Scr>().GameGuide();
        Assert.Equal(0f, Time.timeScale);
        GameObject.Find("GuideFrame").GetComponent<Guide_Scr>().CloseGuide();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("MoveFrame"));
        // The guide object is expected to be gone only after one more frame has run.
        Frames(1);
        Assert.Null(GameObject.Find("GuideFrame"));
        Assert.Equal("Map_1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
