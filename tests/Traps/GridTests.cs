/*
 * Tests the map grid that CreateMapsList_Scr and MapControl_Scr run from the level manager. The
 * grid keeps its state in PlayerPrefs: each cell "h,v" stores its scene, "h,v" plus a gate records
 * a crossing, and Current_H, Current_V and NextGate record a move. RandMap_1 to RandMap_3 hold the
 * drawn maps, and "h,vIT0" and "h,vIT1" hold a cell's loot. Cell must build the scene with both
 * scripts before CreateMap_StartSetUp runs; LoadNextMap writes the move and loads the next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>J54: the grid of map cells joined by gates G_A..G_D, and each cell's loot.</summary>
public class GridTests : Scene
{
    /// <summary>
    /// Found again on each use, so it follows the level manager built by the latest Cell.
    /// </summary>
    static CreateMapsList_Scr Grid => GameObject.Find("LevelManager").GetComponent<CreateMapsList_Scr>();

    /// <summary>A level scene with the grid's scripts on "LevelManager", two loot crates and, with gates,
    /// G_A..G_D (each with KeyCheck/Red, KeyCheck/Blue and Start_Pos).</summary>
    static void Cell(string scene, bool gates, int day = 0)
    {
        Level.Start(day, scene, m =>
        {
            m["LevelManager"].AddComponent<CreateMapsList_Scr>();
            m["LevelManager"].AddComponent<MapControl_Scr>();
            var lines = new List<string> { "Crate_1#Item:BoxCollider", "Crate_1/Lid", "Crate_1/Loot", "Crate_2#Item:BoxCollider", "Crate_2/Lid", "Crate_2/Loot" };
            if (gates)
                foreach (var g in new[] { "G_A", "G_B", "G_C", "G_D" })
                    lines.AddRange(new[] { g, g + "/KeyCheck", g + "/KeyCheck/Red", g + "/KeyCheck/Blue", g + "/Start_Pos" });
            Level.Build(lines, m);
            // G_A's start sits at (3, 5, 4) facing 90°; the arrival test expects the player at (3,
            // 0, 4), the same spot on the ground.
            if (gates) m["G_A/Start_Pos"].transform.SetPositionAndRotation(new Vector3(3, 5, 4), Quaternion.Euler(0, 90, 0));
        });
    }
    /// <summary>Which marker a gate keeps: "Red" while unused, "Blue" once used.</summary>
    static string Mark(string gate) { return GameObject.Find(gate).transform.Find("KeyCheck").GetChild(0).name; }

    [Fact]
    public void J54_Map_grid_moves_through_a_gate_and_a_visited_cell_keeps_its_map()
    {
        Cell("Map_0", false, 1);
        Grid.CreateMap_StartSetUp();
        Assert.Equal("Map_0", PlayerPrefs.GetString("0,0"));
        // The three drawn maps are a shuffle of 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("RandMap_" + i)).OrderBy(i => i));

        Grid.LoadNextMap("G_B");
        Frames(1);
        // Leaving through G_B reaches cell 1,0, which takes the map stored in RandMap_3.
        string next = "Map_" + PlayerPrefs.GetInt("RandMap_3");
        Assert.Equal(next, SceneManager.GetActiveScene().name);
        Assert.Equal(next, PlayerPrefs.GetString("1,0"));

        // The new cell: the gate come in by is marked used, the player stands at its start.
        Cell(next, true);
        Grid.CreateMap_StartSetUp();
        // Entering from G_B's side marks the opposite gate, G_A, as used.
        Assert.Equal(new[] { "Blue", "Red", "Red", "Red" }, new[] { "G_A", "G_B", "G_C", "G_D" }.Select(Mark));
        var player = GameObject.Find("Player").transform;
        Assert.Equal(new Vector3(3, 0, 4), player.position);
        Assert.Equal(Quaternion.Euler(0, 90, 0), player.rotation);

        Grid.LoadNextMap("G_A");
        Frames(1);
        Assert.Equal("Map_0", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Each_gate_moves_one_cell_and_a_spent_batch_of_maps_is_drawn_again()
    {
        Cell("Map_0", false, 1);
        Grid.CreateMap_StartSetUp();
        // Each tuple holds the exit gate, the cell reached and the gate entered by; G_B and G_A
        // step h, G_C and G_D step v, and the four moves walk a square back to 0,0.
        var moves = new[] { ("G_B", 1, 0, "G_A"), ("G_C", 1, 1, "G_D"), ("G_A", 0, 1, "G_B"), ("G_D", 0, 0, "G_C") };
        string cell = "0,0";
        foreach (var (gate, h, v, arrive) in moves)
        {
            Grid.LoadNextMap(gate);
            // The exit gate is recorded on the cell left, and the arrival gate on the cell
            // reached.
            Assert.True(PlayerPrefs.HasKey(cell + gate));
            cell = h + "," + v;
            Assert.Equal((h, v), (PlayerPrefs.GetInt("Current_H"), PlayerPrefs.GetInt("Current_V")));
            Assert.Equal(arrive, PlayerPrefs.GetString("NextGate"));
            Assert.True(PlayerPrefs.HasKey(cell + arrive));
        }
        Assert.Equal(new[] { "Map_1", "Map_2", "Map_3" }, new[] { "1,0", "1,1", "0,1" }.Select(PlayerPrefs.GetString).OrderBy(s => s));
        Assert.Equal("Map_0", PlayerPrefs.GetString("NowScene"));
        Assert.Equal(3, PlayerPrefs.GetInt("NextMapSet"));
    }

    [Fact]
    public void J54_Map_loot_is_given_once_and_restored_with_taken_items_emptied()
    {
        Cell("Map_0", false, 1);
        var loot = new[] { 0, 1 }.Select(i => PlayerPrefs.GetString("0,0IT" + i)).ToArray();
        Assert.All(loot, l => Assert.Contains(l, new[] { "Health", "Mine", "Grenade", "Ammo", "Nothing" }));
        Assert.Equal(loot, GameObject.FindGameObjectsWithTag("Item").Select(g => g.name));

        // Marking the second loot "Taken" makes the restart empty that crate, removing its Lid and
        // Loot and turning off its collider, while the first crate keeps both children.
        PlayerPrefs.SetString("0,0IT1", "Taken");
        Cell("Map_0", false);
        var items = GameObject.FindGameObjectsWithTag("Item");
        Assert.Equal(new[] { loot[0], "Taken" }, items.Select(g => g.name));
        Assert.Equal(2, items[0].transform.childCount);
        Assert.Equal(0, items[1].transform.childCount);
        Assert.False(items[1].GetComponent<BoxCollider>().enabled);
    }
}
