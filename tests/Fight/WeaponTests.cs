/*
 * Tests the joysticks and weapons by feeding touches through Touch, Aim and Release and stepping
 * frames. It then reads the player's rotation and velocity, the bolts that appear, ammo labels and
 * ray renderers. The move stick sits at the lower left and the aim stick at the lower right. A
 * touch 40 pixels right on the move stick turns the player to yaw 90, and one 40 pixels left on
 * the aim stick turns it to yaw 270. Each shot is found by its bolt name. The last test builds
 * bolts directly and sends them triggers to see what each kind of hit does.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's sticks, weapons and shots.</summary>
public class WeaponTests : FightScene
{
    [Fact]
    public void J24_Sticks_move_and_turn_the_player_and_fire_each_weapon_when_it_should()
    {
        // A wall is put on the -x side, the direction the aim stick turns the player.
        Fight(1, m => Put(m, "Wall#Solid:BoxCollider", new Vector3(-20, 0, 0)));
        var player = GameObject.Find("Player");
        // The finger goes down 40 pixels right of the move frame's centre.
        Touch("MoveFrame", 40, 0, TouchPhase.Began);
        Frames(2);
        // After 2 frames the player faces +x, moves with positive x velocity and swings a leg.
        Assert.Equal(90f, player.transform.eulerAngles.y, 2);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > 0);
        Assert.NotEqual(0f, player.transform.Find("Hip").GetChild(0).localPosition.z);
        // The handle follows the finger. Its x is the frame's 0.2 plus 40 pixels as a fraction of
        // the screen width.
        Assert.Equal(0.2f + 40f / Screen.width, GameObject.Find("MoveHandle").transform.position.x, 4);
        // Lifting the finger snaps the handle back to its frame and stops the player.
        Touch("MoveFrame", 40, 0, TouchPhase.Ended);
        Frames(1);
        Assert.Equal(GameObject.Find("MoveFrame").transform.position, GameObject.Find("MoveHandle").transform.position);
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
        Touch("MoveFrame", 40, 0, TouchPhase.Began);
        Frames(2);
        Joy().Deactivate_Joysticks(); // stopped while pushed, as a pause stops it
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
        Input.touches = new Touch[0];
        Joy().Activate_Joysticks();

        // Each entry is a weapon, its bolt name and whether it fires while the aim is still held.
        // The sniper is in hand from the start, so only the others are taken.
        foreach (var (weap, bolt, onHold) in new[] { ("SniperWeap", "SNBolt", false), ("HGWeap", "HGBolt", true),
            ("AssaultWeap", "ABolt", true), ("BigboyWeap", "BBBolt", false), ("RocketWeap", "RKTBolt", false) })
        {
            if (weap != "SniperWeap") Take(weap);
            // After 35 held frames the player faces yaw 270. The handgun and assault rifle have
            // already fired, while the others fire only on release.
            Aim(35);
            Assert.Equal(270f, player.transform.eulerAngles.y, 2);
            Assert.Equal(onHold, GameObject.Find(bolt) != null);
            // A weapon with an SnHalo shows it while aiming and hides it on release.
            var halo = GameObject.Find(weap).transform.Find("SnHalo");
            if (halo != null) Assert.True(halo.GetComponent<Behaviour>().enabled);
            Release();
            Assert.NotNull(GameObject.Find(bolt));
            if (halo != null) Assert.False(halo.GetComponent<Behaviour>().enabled);
            // Right after release the aim handle is still off its frame, and 6 frames later it is
            // back.
            Assert.NotEqual(GameObject.Find("RotFrame").transform.position, GameObject.Find("RotHandle").transform.position);
            Frames(6);
            Assert.Equal(GameObject.Find("RotFrame").transform.position, GameObject.Find("RotHandle").transform.position);
        }
    }

    [Fact]
    public void J25_Each_shot_is_a_named_bolt_pushed_forward_with_ammo_down_and_a_flash()
    {
        Fight(1);
        var player = GameObject.Find("Player");
        // Each entry gives the bolt name, its speed along the player's forward, and the in-hand
        // label SAmmo0 after one shot. Sniper 20 goes to 19, the handgun shows ---, assault 50 to
        // 49, rocket 10 to 9 and bigboy 10 to 9.
        foreach (var (weap, bolt, speed, ammo) in new[] { ("SniperWeap", "SNBolt", 2500f, "19"), ("HGWeap", "HGBolt", 1000f, "---"),
            ("AssaultWeap", "ABolt", 1000f, "49"), ("RocketWeap", "RKTBolt", 1000f, "9"), ("BigboyWeap", "BBBolt", 580f, "9") })
        {
            if (weap != "SniperWeap") Take(weap);
            bool held = weap == "HGWeap" || weap == "AssaultWeap";
            var w = GameObject.Find(weap).transform;
            var flash = w.Find("GunBody/GunFlash").GetChild(0).GetComponent<MeshRenderer>();
            var shot = w.Find("Bolt"); // off until fired, as in the scene
            // All four are switched off, so the checks after firing show that the shot turned them
            // on.
            flash.enabled = shot.GetComponent<BoxCollider>().enabled = shot.GetComponent<Bolt_scr>().enabled = shot.Find("BGlow").GetComponent<MeshRenderer>().enabled = false;
            Touch("RotFrame", -40, 0, TouchPhase.Began);
            // Up to 40 frames are stepped until the bolt appears. Held weapons keep the finger
            // down, and the rest lift it after the first frame so the release fires.
            for (int i = 0; i < 40 && GameObject.Find(bolt) == null; i++)
            {
                Frames(1);
                Touch("RotFrame", -40, 0, held ? TouchPhase.Stationary : TouchPhase.Ended);
            }
            Input.touches = new Touch[0];
            var b = GameObject.Find(bolt);
            Assert.Equal("Bolt", b.tag);
            Assert.True(b.GetComponent<BoxCollider>().enabled && b.GetComponent<Bolt_scr>().enabled);
            Assert.True(Vector3.Distance(player.transform.forward * speed, b.GetComponent<Rigidbody>().velocity) < 0.5f, weap);
            Assert.Equal(ammo, TextOf("SAmmo0"));
            // Every weapon but Bigboy lights its muzzle flash, and the flash is off again 6 frames
            // later.
            Assert.Equal(weap != "BigboyWeap", flash.enabled);
            Frames(6);
            Assert.False(flash.enabled);
        }
        // After the loop the rocket bolt's glow is lit, and the Bigboy shot has left a target mark
        // copy at BBTarg.
        Assert.True(GameObject.Find("RKTBolt").transform.Find("BGlow").GetComponent<MeshRenderer>().enabled);
        var mark = GameObject.Find("BBTClone(Clone)");
        Assert.True(mark.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(GameObject.Find("BBTarg").transform.position, mark.transform.position);
    }

    [Fact]
    public void J26_WeaponSwitch_swaps_hand_and_slot_with_sprites_name_and_ammo()
    {
        Fight(1);
        var anim = Lm<Anim_Scr>();
        // Each sprite is given a name so the button images can be identified.
        anim.texture_sn = new Sprite("sn"); anim.texture_assault = new Sprite("as"); anim.texture_bboy = new Sprite("bb");
        Joy().ammo_Assault = 33;
        // Pressing slot 1 swaps weapons. Assault goes to the hand at ItemPos_2 and sniper into
        // slot 1. The button takes the sniper sprite and the hand image the assault one.
        Press("WSwitch1", Lm<PlayerInv_Scr>().WeaponSwitch);
        Assert.Equal("AssaultWeap", GameObject.Find("ItemPos_2").transform.GetChild(0).name);
        Assert.Equal("SniperWeap", GameObject.Find("ItemPlace_1").transform.GetChild(0).name);
        Assert.Equal("AssaultWeap", anim.nowWeap);
        Assert.Equal("sn", GameObject.Find("WSwitch1").GetComponent<Image>().sprite.name);
        Assert.Equal("as", GameObject.Find("HoldWeap_Image").GetComponent<Image>().sprite.name);
        Assert.Equal("Assault", TextOf("WeapName_Txt"));
        // The labels follow the swap: the hand shows assault's 33 and slot 1 shows sniper's 20.
        Assert.Equal(new[] { "33", "20" }, new[] { TextOf("SAmmo0"), TextOf("SAmmo1") });
        var targ = GameObject.Find("BBTarg").GetComponent<SpriteRenderer>();
        // Taking Bigboy shows its target sprite. Pressing the same slot again swaps back, puts
        // Bigboy's sprite on WSwitch3 and hides the target.
        Press("WSwitch3", Lm<PlayerInv_Scr>().WeaponSwitch);
        Assert.Equal("Bigboy", TextOf("WeapName_Txt"));
        Assert.True(targ.enabled);
        Press("WSwitch3", Lm<PlayerInv_Scr>().WeaponSwitch);
        Assert.Equal("bb", GameObject.Find("WSwitch3").GetComponent<Image>().sprite.name);
        Assert.False(targ.enabled);

        // With an empty hand the slot's weapon is taken up and its button shows the empty sprite.
        anim.texture_weapEmpty = new Sprite("empty");
        // Unparenting the hand's weapon and setting the arms to Idle with an empty name leaves the
        // hand empty.
        GameObject.Find("ItemPos_2").transform.GetChild(0).parent = null;
        anim.ChangeArms("Idle", string.Empty);
        Press("WSwitch2", Lm<PlayerInv_Scr>().WeaponSwitch);
        Assert.Equal("RocketWeap", GameObject.Find("ItemPos_2").transform.GetChild(0).name);
        Assert.Equal("empty", GameObject.Find("WSwitch2").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void A_handgun_shot_still_pending_is_not_fired_from_the_weapon_switched_to()
    {
        Fight(1);
        Take("HGWeap");
        // The aim is still held when the rocket is taken, and touches are lifted only afterwards.
        // So any handgun shot still due comes after the rocket is in hand, with rocket ammo at 0.
        Aim(10);
        Joy().ammo_Rocket = 0;
        Take("RocketWeap");
        Input.touches = new Touch[0];
        Frames(30);
        Assert.Equal(0, Joy().ammo_Rocket);
        Assert.Null(GameObject.Find("RKTBolt"));
    }

    [Fact]
    public void J27_Aim_rays_reach_their_first_tagged_hit_within_7_40_and_10_then_collapse()
    {
        // The wall is centred at z 8.5 in front of the weapons. With Unity's default unit box
        // collider its near face is at z 8.
        Level.Start(1, extra: m => Put(m, "Wall#Solid:BoxCollider", new Vector3(0, 0, 8.5f)));
        var hg = GameObject.Find("HGWeap").GetComponent<HG_Scr>();
        var sn = GameObject.Find("SniperWeap").GetComponent<Sniper_Scr>();
        var rk = GameObject.Find("RocketWeap").GetComponent<Rocket_Scr>();
        hg.Ray_State("StartRay"); sn.Ray_State("StartRay"); rk.Ray_State("StartRay");
        Frames(1);
        float Line(string w) { return GameObject.Find(w).transform.Find("SnLine").GetComponent<LineRenderer>().GetPosition(0).z; }
        Transform Halo(string w) { return GameObject.Find(w).transform.Find("SnHalo"); }
        // The handgun ray stops at its reach of 7, short of the wall. The sniper and rocket rays
        // hit the wall's near face at 8.
        Assert.Equal(new[] { 7f, 8f, 8f }, new[] { Line("HGWeap"), Line("SniperWeap"), Line("RocketWeap") });
        Assert.Equal(new Vector3(0, 0, 7), Halo("HGWeap").position);
        Assert.Equal(new Vector3(0, 0, 8), Halo("SniperWeap").position);
        Assert.Equal(new Vector3(0, 0, 8), Halo("RocketWeap").position);
        // With the wall at 30, the sniper reaches its face at 29.5 while the rocket stops at its
        // reach of 10. Eleven frames are stepped after each move.
        GameObject.Find("Wall").transform.position = new Vector3(0, 0, 30);
        Frames(11);
        Assert.Equal(new[] { 29.5f, 10f }, new[] { Line("SniperWeap"), Line("RocketWeap") });
        GameObject.Find("Wall").transform.position = new Vector3(0, 0, 60);
        Frames(11);
        // With the wall at 60, past the sniper's reach, the ray is 40 long and its halo is off
        // because nothing was hit.
        Assert.Equal(40f, Line("SniperWeap"));
        Assert.False(Halo("SniperWeap").GetComponent<Behaviour>().enabled);
        GameObject.Find("Wall").transform.position = new Vector3(0, 0, 8.5f);
        // Moving the wall back to 8.5 turns the halo on again at the wall's face.
        Frames(11);
        Assert.True(Halo("SniperWeap").GetComponent<Behaviour>().enabled);
        Assert.Equal(new Vector3(0, 0, 8), Halo("SniperWeap").position);
        // StopRay collapses the lines to 0 and hides the halos.
        hg.Ray_State("StopRay"); rk.Ray_State("StopRay");
        Assert.Equal(new[] { 0f, 0f }, new[] { Line("HGWeap"), Line("RocketWeap") });
        Assert.False(Halo("HGWeap").GetComponent<Behaviour>().enabled || Halo("RocketWeap").GetComponent<Behaviour>().enabled);
    }

    /// <summary>
    /// Builds a bolt by hand, named after a weapon's bolt, tagged Bolt and moving forward at speed
    /// 1, so a hit shows as its velocity going to zero.
    /// </summary>
    static GameObject Bolt(string name)
    {
        var b = Obj(name, null, typeof(BoxCollider), typeof(Rigidbody), typeof(Bolt_scr));
        b.tag = "Bolt";
        b.GetComponent<Rigidbody>().velocity = Vector3.forward;
        return b;
    }

    [Fact]
    public void J28_Bolts_hit_walls_zombies_gas_tanks_and_ammo()
    {
        Fight(3);
        // The floor's collider acts as the wall here.
        var wall = GameObject.Find("Floor").GetComponent<Collider>();
        var (hg, rk, plain) = (Bolt("HGBolt"), Bolt("RKTBolt"), Bolt("_Bolt"));
        // Handgun and rocket bolts are destroyed on the wall by the next frame. A plain bolt is
        // retagged UsedBolt and stopped.
        foreach (var b in new[] { hg, rk, plain }) b.SendMessage("OnTriggerEnter", wall);
        Assert.Equal("UsedBolt", plain.tag);
        Assert.Equal(Vector3.zero, plain.GetComponent<Rigidbody>().velocity);
        var z = Zombs();
        // There is one bolt per zombie. The assault bolt takes 6 to 4, and two of the other hits
        // kill, so the label drops from 6 to 4.
        foreach (var (name, i) in new[] { ("ABolt", 0), ("SNBolt", 1), ("HGBolt", 2), ("RKTBolt", 3) })
            Bolt(name).SendMessage("OnTriggerEnter", z[i].GetComponent<Collider>());
        Assert.Equal(new[] { "4", "6", "6", "6" }, z.Select(Contact.Health)); // two killed and respawned
        Assert.Equal("4", TextOf("ZRemain_Txt"));
        // The sniper bolt that hit a zombie is kept and still exists after the next frame.
        var sniperBolt = GameObject.Find("SNBolt");
        var gas = Obj("GasTank", null, typeof(BoxCollider));
        gas.tag = "Gas";
        var gasBolt = Bolt("ABolt");
        // A bolt hitting a gas tank removes both by the next frame and leaves a BlastRadiusA copy.
        gasBolt.SendMessage("OnTriggerEnter", gas.GetComponent<Collider>());
        var ammo = UnityEngine.Object.Instantiate(GameObject.Find("WeapAmmo"));
        ammo.name = "SniperAmmo";
        var ammoBolt = Bolt("SNBolt");
        // A bolt hitting sniper ammo gives a load, 20 to 40, and both are removed.
        ammoBolt.SendMessage("OnTriggerEnter", ammo.GetComponent<Collider>());
        Assert.Equal(40, Joy().ammo_Sniper);
        var bbAmmo = UnityEngine.Object.Instantiate(GameObject.Find("WeapAmmo"));
        bbAmmo.name = "BigboyAmmo";
        var bbBolt = Bolt("ABolt");
        // A bolt hitting Bigboy ammo is stopped and lights AmmoLight. Both are gone by the next
        // frame.
        bbBolt.SendMessage("OnTriggerEnter", bbAmmo.GetComponent<Collider>());
        Assert.Equal(Vector3.zero, bbBolt.GetComponent<Rigidbody>().velocity);
        Assert.True(GameObject.Find("AmmoLight").GetComponent<SpriteRenderer>().enabled);
        Frames(1);
        Assert.True(hg == null && rk == null && plain != null && sniperBolt != null);
        Assert.True(gas == null && gasBolt == null && ammo == null && ammoBolt == null && bbAmmo == null && bbBolt == null);
        Assert.NotNull(GameObject.Find("BlastRadiusA(Clone)"));
    }
}
