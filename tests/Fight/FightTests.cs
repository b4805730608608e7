/*
 * Drives zombie fights in built levels through EnemyManager_Scr: starting a fight, walking and
 * goal choice, damage, death and respawn, loot, the round's end and the death animation slots.
 * Most tests start a level with Fight or Level.Start, call the manager's methods directly, step
 * frames, then read names, tags, texts and positions from the scene. A zombie's health is seen
 * only through Contact.Health and the kills still needed through the ZRemain_Txt label. That label
 * reads 6 on round 3 and 4 on round 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Fight jobs in a level: zombies, their deaths and the round's end.</summary>
public class FightTests : FightScene
{
    [Fact]
    public void J20_StartFight_clears_setup_refills_and_makes_zombies_at_markers()
    {
        Level.Start(3);
        var inv = Lm<PlayerInv_Scr>();
        var joy = Joy();
        // Stock is lowered first so the refill on start can be seen. Grenades go back to 3, sniper
        // ammo to 20 and rocket ammo to 10.
        inv.plyGrenade = 0; joy.ammo_Sniper = 1; joy.ammo_Rocket = 0;
        inv.PlaceRemove(); // left in remove mode, walking over traps must not take them back
        Enemies().StartFightPressed();
        Frames(1);
        // Starting the fight puts the inventory back into Place mode.
        Assert.Equal("Place", inv.placeRemove_State);
        foreach (var n in new[] { "StartFight_Btn", "ItemsScroll", "ItemsButtons", "UnlockedFrame" }) Assert.Null(GameObject.Find(n));
        // Starting a fight writes the plp key to PlayerPrefs, which RestartGame later deletes.
        Assert.True(PlayerPrefs.HasKey("plp"));
        Assert.Equal(3, inv.plyGrenade);
        Assert.Equal("3", TextOf("Grenade_Txt"));
        Assert.Equal(new[] { 20, 10, 50, 10 }, new[] { joy.ammo_Sniper, joy.ammo_Rocket, joy.ammo_Assault, joy.ammo_Bigboy });
        Assert.Equal("20", TextOf("SAmmo0"));
        foreach (var n in new[] { "MoveFrame", "MoveHandle", "RotFrame", "RotHandle" })
            Assert.Equal(1.5f, GameObject.Find(n).transform.localScale.x, 3);
        var zs = Zombs();
        // Round 3 gives 4 zombies, following the day-plus-one rule tested next.
        Assert.Equal(4, zs.Length);
        var marks = GameObject.FindGameObjectsWithTag("Respawn").Select(r => r.transform.position).ToList();
        foreach (var z in zs)
        {
            Assert.Equal("ZombRigid", z.transform.parent.name);
            Assert.Contains(z.transform.position, marks);
            Assert.Equal("Goal_1", z.transform.Find("NpcGoal").GetChild(0).name);
            // Every zombie starts with Goal_1 as its NpcGoal child and its agent heading to
            // (0,0,-20).
            Assert.Equal(new Vector3(0, 0, -20), z.GetComponent<NavMeshAgent>().destination);
        }
        // The label counts the kills needed (6), which is more than the 4 zombies standing at
        // once.
        Assert.Equal("6", TextOf("ZRemain_Txt"));
        Assert.Equal("ROUND 3", TextOf("Day_Txt"));
    }

    [Fact]
    public void Zombies_per_round_are_day_plus_one_up_to_20_and_none_while_paused()
    {
        // Each pair is a day and its expected count, day plus one capped at 20. Day 1 gives 2, day
        // 19 reaches 20, and days 20 and 45 stay at 20. The count is read with no frame stepped.
        foreach (var (day, n) in new[] { (1, 2), (19, 20), (20, 20), (45, 20) })
        {
            Level.Start(day);
            Enemies().StartFightPressed();
            Assert.Equal(n, Zombs().Length);
        }
        Level.Start(5);
        // With time stopped the press does nothing: after a frame no zombie exists and the start
        // button remains.
        Time.timeScale = 0;
        Enemies().StartFightPressed();
        Frames(1);
        Assert.Empty(Zombs());
        Assert.NotNull(GameObject.Find("StartFight_Btn"));
    }

    [Fact]
    public void J21_Walking_zombies_swing_legs_and_get_a_goal_or_a_bait()
    {
        // A Bait_7 object tagged Bait is added at (3,0,3) so a zombie can choose it as a goal.
        Fight(2, m => Put(m, "Bait_7#Bait", new Vector3(3, 0, 3)));
        var zs = Zombs();
        Transform Leg(GameObject z, int i) { return z.transform.Find("Hip").GetChild(i); }
        // The second zombie's agent is turned off to show that legs swing only while the agent is
        // on. Its leg position is read before any frame runs.
        zs[1].GetComponent<NavMeshAgent>().enabled = false;
        float still = Leg(zs[1], 0).localPosition.z;
        Frames(3);
        // After 3 frames the first zombie's front leg is past z 0.05 and the other leg mirrors it.
        Assert.True(Leg(zs[0], 0).localPosition.z > 0.05f);
        Assert.Equal(-Leg(zs[0], 0).localPosition.z, Leg(zs[0], 1).localPosition.z, 4);
        Assert.Equal(still, Leg(zs[1], 0).localPosition.z);
        Frames(3);
        // Three frames later the hip's first child is Leg2, so the legs swap sibling order during
        // the walk.
        Assert.Equal("Leg2", Leg(zs[0], 0).name);
        var seen = new HashSet<string>();
        // Over forty calls the goal is drawn only from Bait_7 and Goal_1, and both must come up.
        // Each call sets the agent's destination to the chosen object's position.
        for (int i = 0; i < 40; i++)
        {
            Enemies().Get_Goal(zs[0]);
            string goal = zs[0].transform.Find("NpcGoal").GetChild(0).name;
            seen.Add(goal);
            Assert.Equal(GameObject.Find(goal).transform.position, zs[0].GetComponent<NavMeshAgent>().destination);
        }
        Assert.Equal(new[] { "Bait_7", "Goal_1" }, seen.OrderBy(s => s));
    }

    /// <summary>
    /// Dropped loot is tagged WeapAmmo. The template itself is named WeapAmmo and is left out.
    /// </summary>
    static GameObject[] Loot() { return GameObject.FindGameObjectsWithTag("WeapAmmo").Where(g => g.name != "WeapAmmo").ToArray(); }

    [Fact]
    public void J22_ReduceHealth_hits_then_kills_a_zombie_that_respawns_with_corpse_and_loot()
    {
        Fight(2);
        var joy = Joy();
        // Both counts at 0 force the drop to sniper or rocket ammo, as the loot test below shows.
        joy.ammo_Sniper = 0; joy.ammo_Rocket = 0;
        var z = Zombs()[0];
        var spot = new Vector3(2, 0, 3);
        z.transform.position = spot;
        // With 6 and 2 the zombie is left at 4 health and stays alive. The label still reads 4
        // because only kills lower it.
        Enemies().ReduceHealth(z, 6, 2);
        Assert.Equal("4", Contact.Health(z));
        Assert.Equal("4", TextOf("ZRemain_Txt"));
        // With 4 and 6 the zombie dies and the same object comes back at full health 6.
        Enemies().ReduceHealth(z, 4, 6);
        Assert.Equal("6", Contact.Health(z));
        Assert.Contains(z.transform.position, GameObject.FindGameObjectsWithTag("Respawn").Select(r => r.transform.position));
        Assert.True(z.GetComponent<NavMeshAgent>().enabled && z.GetComponent<BoxCollider>().enabled);
        Assert.Equal("3", TextOf("ZRemain_Txt"));
        Assert.True(GameObject.Find("ZDeadShade").GetComponent<Image>().enabled);
        // One of the nine death animation slots ZA_0 to ZA_8 is placed at the death spot.
        Assert.Contains(Enumerable.Range(0, 9), i => GameObject.Find("ZA_" + i).transform.position == spot);
        // After 21 frames exactly one pickup lies at the death spot and the shade image is off
        // again.
        Frames(21);
        var loot = Assert.Single(Loot());
        Assert.Contains(loot.name, new[] { "SniperAmmo", "RocketAmmo" });
        Assert.Equal(spot, loot.transform.position);
        Assert.False(GameObject.Find("ZDeadShade").GetComponent<Image>().enabled);
    }

    [Fact]
    public void Killed_zombies_respawn_while_enough_remain_then_go_and_the_last_wins()
    {
        Fight(3);
        // Another type respawns with its template's health.
        var type = Enemies().zTypes[0];
        // The first zombie and the first type are renamed Runner and the type's health is set to
        // 3. A respawn from that type then reads 3 instead of 6.
        type.name = Zombs()[0].name = "Runner";
        type.transform.Find("ZHealth").GetChild(0).name = "3";
        var outcomes = new List<string>();
        while (Zombs().Length > 0)
        {
            // Zombies are hit in turn, and 1 and 1 always kills.
            var z = Zombs()[outcomes.Count % Zombs().Length];
            Enemies().ReduceHealth(z, 1, 1);
            Frames(1);
            outcomes.Add(z != null ? Contact.Health(z) : "gone");
        }
        // Round 3 needs six kills with 4 standing. The first two kills (5 and then 4 left)
        // respawn, first the Runner at 3 and then one at 6. From 3 left on, killed zombies are
        // removed.
        Assert.Equal(new[] { "3", "6", "gone", "gone", "gone", "gone" }, outcomes);
        Assert.Equal("0", TextOf("ZRemain_Txt"));
        Assert.Equal("CLEARED!!!", TextOf("LevelCleared_Txt"));
        // The last kill wins the round: time stops, the camera zooms to field of view 6, and all
        // WeapAmmo objects, template included, are gone.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(6f, GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView);
        Assert.Empty(GameObject.FindGameObjectsWithTag("WeapAmmo"));
    }

    [Fact]
    public void Loot_is_forced_to_sniper_or_rocket_only_while_both_are_below_5()
    {
        // Round 20 has 20 zombies, enough for two batches of 8 kills.
        Fight(20);
        var joy = Joy();
        int SnRkt() { return Loot().Count(l => l.name == "SniperAmmo" || l.name == "RocketAmmo"); }
        // With sniper 4 and rocket 4, all 8 kills drop sniper or rocket ammo. With rocket at 5 the
        // drop is no longer forced, and fewer than all eight are expected.
        foreach (var rocket in new[] { 4, 5 })
        {
            joy.ammo_Sniper = 4; joy.ammo_Rocket = rocket;
            int before = SnRkt();
            foreach (var z in Zombs().Take(8)) Enemies().ReduceHealth(z, 6, 6);
            // Twelve frames pass before the drops are counted.
            Frames(12);
            if (rocket == 4) Assert.Equal(8, SnRkt() - before);
            else Assert.InRange(SnRkt() - before, 0, 7);
        }
    }

    [Fact]
    public void J23_ZAnim_shows_ZA_then_ZB_then_ZC_of_free_slots()
    {
        Level.Start(1);
        var za = Enemies().GetComponent<ZAnim_Scr>();
        Vector3 p1 = new Vector3(3, 0, 3), p2 = new Vector3(-3, 0, 3), hide = GameObject.Find("Hide_Pos").transform.position;
        // Two animations started at p1 and p2 take two different free slots out of nine.
        za.ZAnim(p1);
        za.ZAnim(p2);
        int Slot(Vector3 p) { return Enumerable.Range(0, 9).Single(i => GameObject.Find("ZA_" + i).transform.position == p); }
        int a = Slot(p1), b = Slot(p2);
        Vector3 Pos(string part, int i) { return GameObject.Find(part + i).transform.position; }
        // At 6 frames slot a shows ZA at p1 while ZB is not there yet. At 12 frames ZA is back at
        // Hide_Pos and ZB shows at both spots.
        Frames(6);
        Assert.Equal(p1, Pos("ZA_", a));
        Assert.NotEqual(p1, Pos("ZB_", a));
        Frames(6);
        Assert.Equal(new[] { hide, p1, p2 }, new[] { Pos("ZA_", a), Pos("ZB_", a), Pos("ZB_", b) });
        // At 23 frames ZB is hidden in turn and ZC stands at both spots.
        Frames(11);
        Assert.Equal(new[] { hide, p1, p2 }, new[] { Pos("ZB_", a), Pos("ZC_", a), Pos("ZC_", b) });
    }
}
