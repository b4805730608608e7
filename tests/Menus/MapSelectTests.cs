/*
 * Builds the map select scene with Map_1 to Map_21 spaced 10 units apart on x, each holding an
 * unlock label and a tick frame 5 units up. The tests check that maps unlock every 5 levels of the
 * saved day, and that selecting a reached map saves it as nowMap and moves the icon to its tick. A
 * locked map only shows its level and plays a different sound.
 */
using UnityEngine;
using Xunit;

public class MapSelectTests : MenuScene
{
    MapSelect_Scr select;
    AudioEffects_Scr audio;

    /// <summary>The map select scene: "Map_1".."Map_21" each with "Unlock_Txt" and "TickFrame".</summary>
    void MapSelect()
    {
        BeginMenu("MapSelect");
        Txt("MapInfo_Txt").text = "?";
        Obj("MapSelectIcon");
        // Map i sits at x = i·10, so the tick of Map_3 is at (30, 5, 0), where the icon is
        // expected to start for a nowMap of Map_3.
        for (int i = 1; i <= 21; i++)
        {
            var map = Obj("Map_" + i);
            map.transform.position = new Vector3(i * 10, 0, 0);
            Txt("Unlock_Txt", map).text = "?";
            Obj("TickFrame", map).transform.localPosition = new Vector3(0, 5, 0);
        }
        audio = Audio();
        select = Obj("MapSelect", null, typeof(SaveLoad_Scr), typeof(MapSelect_Scr)).GetComponent<MapSelect_Scr>();
        Host.StartScene();
        Frames(1);
    }

    static string Unlock(int i) { return TextOf("Map_" + i + "/Unlock_Txt"); }
    static Vector3 Icon() { return GameObject.Find("MapSelectIcon").transform.position; }

    [Fact]
    public void J7_MapSelect_marks_now_map_selects_a_reached_map_and_plays_it()
    {
        Level.Save(60, "Map_3");
        MapSelect();
        // Map i unlocks at (i−1)·5. With day 60, Map_13 unlocks at 60 and is reached, while Map_14
        // needs 65 and Map_21 needs 100.
        for (int i = 1; i <= 13; i++) Assert.Equal("", Unlock(i));
        Assert.Equal("LEVEL 65", Unlock(14));
        Assert.Equal("LEVEL 100", Unlock(21));
        Assert.Equal("", TextOf("MapInfo_Txt"));
        Assert.Equal(new Vector3(30, 5, 0), Icon());

        Press("Map_13", select.SelectMap);
        Assert.Equal("MAP 13 Selected", TextOf("MapInfo_Txt"));
        Assert.Equal(new Vector3(130, 5, 0), Icon());
        Assert.Equal("Map_13", Saved().nowMap);
        // The electro sound plays once for a successful selection; a locked map plays cameraRotate
        // instead.
        Assert.Equal(1, audio.electro.playCount);

        Press("Map_14", select.SelectMap);
        Assert.Equal("UNLOCKED AT LEVEL 65", TextOf("MapInfo_Txt"));
        Assert.Equal("Map_13", Saved().nowMap);

        select.PlayGame();
        AssertLoads("Map_13");

        MapSelect();
        select.BacktoMainMenu();
        AssertLoads("MainMenu");
    }

    [Fact]
    public void Locked_maps_show_their_level_and_cannot_be_selected()
    {
        // Save is called directly here, unlike in Level.Start, so a day 0 save is written.
        Level.Save(0, "Map_3");
        MapSelect();
        for (int i = 2; i <= 21; i++) Assert.Equal("LEVEL " + (i - 1) * 5, Unlock(i));
        Assert.Equal("LEVEL 1", Unlock(1));

        Press("Map_5", select.SelectMap);
        // Map_5 needs (5−1)·5 = 20, so it stays locked, and the icon and nowMap stay on Map_3.
        Assert.Equal("UNLOCKED AT LEVEL 20", TextOf("MapInfo_Txt"));
        Assert.Equal(1, audio.cameraRotate.playCount);
        Assert.Equal(new Vector3(30, 5, 0), Icon());
        Assert.Equal("Map_3", Saved().nowMap);
    }
}
