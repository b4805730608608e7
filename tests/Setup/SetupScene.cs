using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A level scene (tests/Level.cs) with the screen and drop markers at distinct places, and
/// the set-up items as the inventory defines them.</summary>
public abstract class SetupScene : Scene
{
    protected static readonly Vector3 Center = new Vector3(400, 300, 0), Hidden = new Vector3(-3000, 0, 0), DropAt = new Vector3(3, 0, 4);

    /// <summary>Item, cost, most per round, round it unlocks.</summary>
    protected static readonly (string name, int cost, int max, int round)[] Items = {
        ("Mine", 2, 10, 1), ("TripWire", 4, 10, 5), ("StickyMine", 4, 10, 10), ("Gas", 4, 20, 15), ("Dynamite", 4, 20, 20),
        ("BladeMine", 6, 10, 25), ("SpikeFloor", 6, 10, 30), ("LazerWall", 8, 10, 40), ("AutoGun", 8, 5, 50),
        ("RoadBlock", 10, 10, 80), ("Bait", 10, 5, 100), ("MiniWall", 6, 10, 150), ("Turret", 10, 5, 200), ("Blaster", 10, 10, 300) };

    protected static void StartLevel(int day, Action<Dictionary<string, GameObject>> extra = null)
    {
        Level.Start(day, "Map_1", m =>
        {
            m["ScreenCenter_Pos"].transform.position = Center;
            m["Hide_Pos"].transform.position = Hidden;
            m["Item_C_Pos"].transform.position = DropAt;
            extra?.Invoke(m);
        });
    }

    protected static GameObject Manager { get { return GameObject.Find("LevelManager"); } }
    protected static PlayerInv_Scr Inv { get { return Manager.GetComponent<PlayerInv_Scr>(); } }
    protected static AskFrame_Scr Ask { get { return GameObject.Find("AskFrame").GetComponent<AskFrame_Scr>(); } }
    protected static CamMenu_Scr CamMenu { get { return GameObject.Find("CamMenu").GetComponent<CamMenu_Scr>(); } }

    /// <summary>Presses an item's button in the set-up inventory.</summary>
    protected static void Place(string item) { Press(item + "Btn", Inv.Items_Place); }
    protected static GameObject[] Placed(string item) { return GameObject.FindGameObjectsWithTag(item); }
}
