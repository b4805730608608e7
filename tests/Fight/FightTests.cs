using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Fight jobs in a level: zombies, their deaths and the round's end.</summary>
public class FightTests : Scene
{
    static EnemyManager_Scr Enemies() { return GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>(); }
    static T Lm<T>() { return GameObject.Find("LevelManager").GetComponent<T>(); }
    static GameObject[] Zombs() { return GameObject.FindGameObjectsWithTag("Zomb"); }
    static string Health(GameObject z) { return z.transform.Find("ZHealth").GetChild(0).name; }

    /// <summary>A level of the given round with its fight started; the template is named as the scripts expect.</summary>
    internal static void Fight(int day, Action<Dictionary<string, GameObject>> extra = null)
    {
        Level.Start(day, extra: m => { m["Zombie"].name = "Zomb"; extra?.Invoke(m); });
        Enemies().StartFightPressed();
        Frames(1);
    }

    [Fact]
    public void J20_StartFight_clears_setup_refills_and_makes_zombies_at_markers()
    {
        Level.Start(3);
        var inv = Lm<PlayerInv_Scr>();
        var joy = GameObject.Find("Player").GetComponent<PlayerJoystick_Script>();
        inv.plyGrenade = 0; joy.ammo_Sniper = 1; joy.ammo_Rocket = 0;
        Enemies().StartFightPressed();
        Frames(1);
        foreach (var n in new[] { "StartFight_Btn", "ItemsScroll", "ItemsButtons", "UnlockedFrame" }) Assert.Null(GameObject.Find(n));
        Assert.True(PlayerPrefs.HasKey("plp_x"));
        Assert.Equal(3, inv.plyGrenade);
        Assert.Equal("3", TextOf("Grenade_Txt"));
        Assert.Equal(new[] { 20, 10, 50, 10 }, new[] { joy.ammo_Sniper, joy.ammo_Rocket, joy.ammo_Assault, joy.ammo_Bigboy });
        Assert.Equal("20", TextOf("SAmmo0"));
        foreach (var n in new[] { "MoveFrame", "MoveHandle", "RotFrame", "RotHandle" })
            Assert.Equal(1.5f, GameObject.Find(n).transform.localScale.x, 3);
        var zs = Zombs();
        Assert.Equal(4, zs.Length);
        var marks = GameObject.FindGameObjectsWithTag("Respawn").Select(r => r.transform.position).ToList();
        foreach (var z in zs)
        {
            Assert.Equal("ZombRigid", z.transform.parent.name);
            Assert.Contains(z.transform.position, marks);
            Assert.Equal("Goal_1", z.transform.Find("NpcGoal").GetChild(0).name);
            Assert.Equal(new Vector3(0, 0, -20), z.GetComponent<NavMeshAgent>().destination);
        }
        Assert.Equal("6", TextOf("ZRemain_Txt"));
        Assert.Equal("ROUND 3", TextOf("Day_Txt"));
    }

    [Fact]
    public void Zombies_per_round_are_day_plus_one_up_to_20_and_none_while_paused()
    {
        foreach (var (day, n) in new[] { (1, 2), (19, 20), (20, 20), (45, 20) })
        {
            Level.Start(day);
            Enemies().StartFightPressed();
            Assert.Equal(n, Zombs().Length);
        }
        Level.Start(5);
        Time.timeScale = 0;
        Enemies().StartFightPressed();
        Frames(1);
        Assert.Empty(Zombs());
        Assert.NotNull(GameObject.Find("StartFight_Btn"));
    }

    [Fact]
    public void J21_Walking_zombies_swing_legs_and_get_a_goal_or_a_bait()
    {
        Fight(2, m => Level.Build(new[] { "Bait_7#Bait" }, m));
        var zs = Zombs();
        Transform Leg(GameObject z, int i) { return z.transform.Find("Hip").GetChild(i); }
        zs[1].GetComponent<NavMeshAgent>().enabled = false;
        float still = Leg(zs[1], 0).localPosition.z;
        Frames(3);
        Assert.True(Leg(zs[0], 0).localPosition.z > 0.05f);
        Assert.Equal(-Leg(zs[0], 0).localPosition.z, Leg(zs[0], 1).localPosition.z, 4);
        Assert.Equal(still, Leg(zs[1], 0).localPosition.z);
        Frames(3);
        Assert.Equal("Leg2", Leg(zs[0], 0).name);
        var bait = GameObject.Find("Bait_7");
        bait.transform.position = new Vector3(3, 0, 3);
        var seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            Enemies().Get_Goal(zs[0]);
            string goal = zs[0].transform.Find("NpcGoal").GetChild(0).name;
            seen.Add(goal);
            Assert.Equal(GameObject.Find(goal).transform.position, zs[0].GetComponent<NavMeshAgent>().destination);
        }
        Assert.Equal(new[] { "Bait_7", "Goal_1" }, seen.OrderBy(s => s));
    }
}
