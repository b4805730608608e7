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
        Fight(1, m => Level.Build(new[] { "Wall#Solid:BoxCollider" }, m)["Wall"].transform.position = new Vector3(-20, 0, 0));
        var player = GameObject.Find("Player");
        Touch("MoveFrame", 40, 0, TouchPhase.Began);
        Frames(2);
        Assert.Equal(90f, player.transform.eulerAngles.y, 2);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > 0);
        Assert.NotEqual(0f, player.transform.Find("Hip").GetChild(0).localPosition.z);
        Assert.Equal(0.2f + 40f / Screen.width, GameObject.Find("MoveHandle").transform.position.x, 4);
        Touch("MoveFrame", 40, 0, TouchPhase.Ended);
        Frames(1);
        Assert.Equal(GameObject.Find("MoveFrame").transform.position, GameObject.Find("MoveHandle").transform.position);
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);

        foreach (var (weap, bolt, onHold) in new[] { ("SniperWeap", "SNBolt", false), ("HGWeap", "HGBolt", true),
            ("AssaultWeap", "ABolt", true), ("BigboyWeap", "BBBolt", false), ("RocketWeap", "RKTBolt", false) })
        {
            if (weap != "SniperWeap") Take(weap);
            Aim(35, release: false);
            Assert.Equal(270f, player.transform.eulerAngles.y, 2);
            Assert.Equal(onHold, GameObject.Find(bolt) != null);
            var halo = GameObject.Find(weap).transform.Find("SnHalo");
            if (halo != null) Assert.True(halo.GetComponent<Behaviour>().enabled);
            Touch("RotFrame", -40, 0, TouchPhase.Ended);
            Frames(1);
            Input.touches = new Touch[0];
            Assert.NotNull(GameObject.Find(bolt));
            if (halo != null) Assert.False(halo.GetComponent<Behaviour>().enabled);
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
        foreach (var (weap, bolt, speed, ammo) in new[] { ("SniperWeap", "SNBolt", 2500f, "19"), ("HGWeap", "HGBolt", 1000f, "---"),
            ("AssaultWeap", "ABolt", 1000f, "49"), ("RocketWeap", "RKTBolt", 1000f, "9"), ("BigboyWeap", "BBBolt", 580f, "9") })
        {
            if (weap != "SniperWeap") Take(weap);
            bool held = weap == "HGWeap" || weap == "AssaultWeap";
            var flash = GameObject.Find(weap).transform.Find("GunBody/GunFlash").GetChild(0).GetComponent<MeshRenderer>();
            flash.enabled = false;
            Touch("RotFrame", -40, 0, TouchPhase.Began);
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
            Assert.Equal(weap != "BigboyWeap", flash.enabled);
            Frames(6);
            Assert.False(flash.enabled);
        }
        Assert.True(GameObject.Find("RKTBolt").transform.Find("BGlow").GetComponent<MeshRenderer>().enabled);
        var mark = GameObject.Find("BBTClone(Clone)");
        Assert.True(mark.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(GameObject.Find("BBTarg").transform.position, mark.transform.position);
    }
}
