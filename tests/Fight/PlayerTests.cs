/*
 * Tests the player's inventory and what reaches the player. Each acts through PlayerInv_Scr,
 * AmmoManager_Scr or a trigger message, then reads counts, labels and scene objects. Triggers are
 * sent with SendMessage("OnTriggerEnter", collider), so no physics has to run. Contact.Plays(n)
 * counts plays of audio source n, read before and after an action to see a sound. Starting counts
 * are the refill given by starting a fight: 3 grenades, sniper 20, assault 50, rocket 10 and
 * bigboy 10.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the player carries and what reaches it: grenades, dynamite, hurts, pickups, ammo.</summary>
public class PlayerTests : FightScene
{
    [Fact]
    public void J29_Grenade_Throw_throws_one_that_explodes_then_runs_out()
    {
        Fight(1);
        var player = GameObject.Find("Player");
        // Turning the player to yaw 90 faces it along +x, which makes the expected throw velocity
        // (500,0,0).
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        var inv = Lm<PlayerInv_Scr>();
        inv.Grenade_Throw();
        var g = GameObject.Find("Grenade");
        Assert.Equal(new Vector3(0, 1.5f, 0), g.transform.position);
        Assert.True(Vector3.Distance(new Vector3(500, 0, 0), g.GetComponent<Rigidbody>().velocity) < 0.01f);
        Assert.True(g.GetComponent<Rigidbody>().useGravity && g.transform.Find("Trail_1").GetComponent<TrailRenderer>().enabled);
        // One of the three refilled grenades is used.
        Assert.Equal("2", TextOf("Grenade_Txt"));
        // The grenade stops dead when it touches a zombie.
        g.SendMessage("OnTriggerEnter", Zombs()[0].GetComponent<Collider>());
        Assert.Equal(Vector3.zero, g.GetComponent<Rigidbody>().velocity);
        // In the source order of the sound test, source 4 is Explosion.
        int booms = Contact.Plays(4);
        // It explodes between 49 and 51 frames after the hit. It is still there at 49 and gone at
        // 51, with one more Explosion play and a BlastRadiusA copy where it stopped.
        Frames(49);
        Assert.True(g != null);
        Frames(2);
        Assert.True(g == null);
        Assert.Equal(booms + 1, Contact.Plays(4));
        Assert.Equal(new Vector3(0, 1.5f, 0), GameObject.Find("BlastRadiusA(Clone)").transform.position);
        // Two more throws use the last grenades, and a fourth only shows the out-of-grenades info.
        inv.Grenade_Throw(); inv.Grenade_Throw();
        Assert.Equal("0", TextOf("Grenade_Txt"));
        inv.Grenade_Throw();
        Assert.Equal("Out of Grenades", TextOf("Info_Txt"));
    }

    [Fact]
    public void J30_Detonator_blows_dynamite_in_order_and_hides_after_the_last()
    {
        Level.Start(20);
        var inv = Lm<PlayerInv_Scr>();
        // Two presses place two dynamite charges. Only the first shows its ring, and the detonator
        // button is up.
        Press("DynamiteBtn", inv.Items_Place);
        Press("DynamiteBtn", inv.Items_Place);
        var d = GameObject.FindGameObjectsWithTag("Dynamite");
        bool Ring(int i) { return d[i].transform.Find("DynaRing").GetComponent<MeshRenderer>().enabled; }
        Assert.True(Ring(0) && !Ring(1) && inv.detonBtn.activeSelf);
        // Each press blows the ringed charge and moves the ring to the next. After the last charge
        // the button hides.
        inv.Detonator_Pressed();
        Frames(1);
        Assert.True(d[0] == null);
        Assert.True(Ring(1) && inv.detonBtn.activeSelf);
        Assert.NotNull(GameObject.Find("BlastRadiusB(Clone)"));
        inv.Detonator_Pressed();
        Frames(1);
        Assert.True(d[1] == null);
        Assert.False(inv.detonBtn.activeSelf);
    }

    [Fact]
    public void J45_Zombie_contact_pushes_it_back_takes_a_bar_and_the_fourth_loses_health_stops_at_0()
    {
        // Dead_Player is moved to (9,0,9) so the swap on death can be seen. At the end the player
        // is there and the body is at the origin.
        Fight(1, m => m["Dead_Player"].transform.position = new Vector3(9, 0, 9));
        var player = GameObject.Find("Player");
        var z = Zombs()[0];
        var zc = z.GetComponent<Collider>();
        var inv = Lm<PlayerInv_Scr>();
        Vector3 zPos = z.transform.position, forward = z.transform.forward;
        // In the sound test's source order, source 8 is PlayerHurt.
        int hurts = Contact.Plays(8);
        player.SendMessage("OnTriggerEnter", zc);
        // The zombie is pushed back one unit against its facing.
        Assert.Equal(zPos - forward, z.transform.position);
        // One contact leaves 3 health, shown by bar Ph_4 going off while Ph_3 stays on.
        Assert.Equal(3, inv.plyHealth);
        Assert.True(GameObject.Find("Ph_3").GetComponent<MeshRenderer>().enabled);
        Assert.False(GameObject.Find("Ph_4").GetComponent<MeshRenderer>().enabled);
        // A blood copy is placed on the floor at (0,-1,0).
        Assert.Equal(new Vector3(0, -1, 0), GameObject.Find("RedBlood(Clone)").transform.position);
        Assert.Equal(hurts + 1, Contact.Plays(8));
        // Four more contacts bring health to 0, and it stays there. The hurt sound still plays on
        // each of the five contacts.
        for (int i = 0; i < 4; i++) player.SendMessage("OnTriggerEnter", zc);
        Assert.Equal(0, inv.plyHealth);
        Assert.Equal(hurts + 5, Contact.Plays(8));
        // Reaching 0 fails the round and stops time.
        Assert.Equal("FAILED", TextOf("LevelCleared_Txt"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new Vector3(9, 0, 9), player.transform.position);
        Assert.Equal(Vector3.zero, GameObject.Find("Dead_Player").transform.position);
    }

    [Fact]
    public void J46_Walking_into_pickups_adds_a_grenade_or_a_full_load_with_an_arrow()
    {
        Fight(1);
        var player = GameObject.Find("Player");
        var names = new[] { "GrenadeAmmo", "AssaultAmmo", "SniperAmmo", "RocketAmmo", "BigboyAmmo", "OtherAmmo" };
        // Each pickup is a renamed copy of the WeapAmmo template, since the name decides what it
        // gives. OtherAmmo matches no kind.
        var loot = names.Select(n => { var l = UnityEngine.Object.Instantiate(GameObject.Find("WeapAmmo")); l.name = n; return l; }).ToArray();
        foreach (var l in loot) player.SendMessage("OnTriggerEnter", l.GetComponent<Collider>());
        var joy = Joy();
        // A grenade pickup adds one, 3 to 4. Each ammo pickup adds one load: sniper 20 to 40,
        // assault 50 to 100, rocket 10 to 20, bigboy 10 to 20.
        Assert.Equal(new[] { 4, 100, 40, 20, 20 }, new[] { Lm<PlayerInv_Scr>().plyGrenade, joy.ammo_Assault, joy.ammo_Sniper, joy.ammo_Rocket, joy.ammo_Bigboy });
        Assert.Equal("4", TextOf("Grenade_Txt"));
        // SAmmo0 is the weapon in hand (sniper) and SAmmo1 to SAmmo3 are the slots in order.
        Assert.Equal(new[] { "40", "100", "20", "20" }, Enumerable.Range(0, 4).Select(i => TextOf("SAmmo" + i)));
        foreach (var i in Enumerable.Range(0, 4)) Assert.True(GameObject.Find("WSwitch" + i).transform.Find("gAClone").GetComponent<Image>().enabled);
        Assert.NotNull(GameObject.Find("GrenadeBtn").transform.Find("_gotArrow"));
        Frames(1);
        // After a frame the five known pickups are destroyed. OtherAmmo remains with its collider
        // turned off.
        Assert.Equal(new[] { true, true, true, true, true, false }, loot.Select(l => l == null));
        Assert.False(loot[5].GetComponent<Collider>().enabled);
    }

    [Fact]
    public void J50_Ammo_Add_with_the_arrow_adds_a_load_without_it_only_shows_and_Grenade_Add_adds_one()
    {
        Fight(1);
        var man = Lm<AmmoManager_Scr>();
        Joy().ammo_Rocket = 7;
        // Without the flag the label is only refreshed: 7 shows and no arrow copy is made.
        man.Ammo_Add("RocketWeap", false);
        Assert.Equal("7", TextOf("SAmmo2"));
        Assert.Null(GameObject.Find("gAClone"));
        // With the flag one rocket load of 10 is added, 7 to 17, and an arrow appears on slot 2's
        // switch.
        man.Ammo_Add("RocketWeap", true);
        Assert.Equal(17, Joy().ammo_Rocket);
        Assert.Equal("17", TextOf("SAmmo2"));
        var arrow = GameObject.Find("WSwitch2").transform.Find("gAClone").gameObject;
        Assert.True(arrow.GetComponent<Image>().enabled);
        // A call without the flag removes the arrow by the next frame and adds nothing.
        man.Ammo_Add("RocketWeap", false);
        Frames(1);
        Assert.True(arrow == null);
        Assert.Equal(17, Joy().ammo_Rocket);
        // The handgun has no ammo count, so its label shows --- even when a load is given.
        man.Ammo_Add("HGWeap", true);
        Assert.Equal("---", TextOf("SAmmo4"));
        man.Grenade_Add();
        Assert.Equal("4", TextOf("Grenade_Txt"));
        // Called before its own Start has run, as from another script's Start.
        GameObject.Find("LevelManager").AddComponent<AmmoManager_Scr>().Grenade_Add();
        // The early call still raises the same label, from 4 to 5.
        Assert.Equal("5", TextOf("Grenade_Txt"));
        var gArrow = GameObject.Find("GrenadeBtn").transform.Find("_gotArrow").gameObject;
        // The grenade arrow is gone 51 frames later.
        Frames(51);
        Assert.True(gArrow == null);
        Assert.Null(GameObject.Find("gAClone"));
    }
}
