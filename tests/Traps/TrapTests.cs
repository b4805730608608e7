/*
 * Checks each trap's reaction to a zombie without running physics. Place restarts a round-300
 * level with the drop point moved and presses the item's button; Contact.Fight starts the fight
 * and sets the first zombie's health; Touch sends OnTriggerEnter with the zombie's collider
 * straight to the trap. Health lives in the name of ZHealth's child and is compared as text, and
 * sounds are counted with Plays. A removed trap is checked after Frames(1), because Unity destroys
 * objects at the end of the frame and only then does == report them as null.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Contact;

/// <summary>The traps (J31 to J44): placed from their item buttons in a round-300 level (every item
/// unlocked, 200 tokens), then met by a fight's zombie through a trigger contact.</summary>
public class TrapTests : Scene
{
    static PlayerInv_Scr Inv => GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();

    /// <summary>A round-300 level with the item placed from its button at "Item_C_Pos" = at.</summary>
    static GameObject Place(string item, Vector3 at = default)
    {
        Level.Start(300, extra: m => m["Item_C_Pos"].transform.position = at);
        return Press(item);
    }
    static GameObject Press(string item)
    {
        Press(item + "Btn", Inv.Items_Place);
        return GameObject.FindGameObjectsWithTag(item).Last();
    }

    [Fact]
    public void J31_Mine_blows_up_at_its_spot_on_a_zombie()
    {
        var mine = Place("Mine", new Vector3(2, 0, 3));
        Touch(mine, Fight());
        Assert.False(mine.GetComponent<BoxCollider>().enabled);
        // The blast copy appears exactly where the mine lay, and one explosion plays.
        Assert.Equal(new[] { new Vector3(2, 0, 3) }, Blasts("BlastRadiusA"));
        Assert.Equal(1, Plays(4));
        Frames(1);
        Assert.True(mine == null);
    }

    [Fact]
    public void J32_StickyMine_sticks_on_the_zombie_and_explodes_after_its_fuse()
    {
        var mine = Place("StickyMine");
        var z = Fight();
        Touch(mine, z);
        Assert.Same(z.transform, mine.transform.parent);
        // The mine now moves with the zombie, one unit above the zombie's origin, and its light
        // turns on.
        Assert.Equal(new Vector3(0, 1, 0), mine.transform.position);
        Assert.True(mine.transform.Find("MLight").GetComponent<Behaviour>().enabled);

        // The fuse is 100 frames' worth of time.
        Assert.InRange(FramesUntil(() => Plays(4) == 1), 99, 101);
        Assert.Equal(new[] { new Vector3(0, 1, 0) }, Blasts("BlastRadiusB"));
        Assert.True(mine == null);
    }

    [Fact]
    public void J33_TripWire_blasts_at_both_charges()
    {
        var wire = Place("TripWire");
        Touch(wire, Fight());
        // There is one blast at each end of the wire, one unit to either side and 0.2 up.
        Assert.Equal(new[] { new Vector3(-1, 0.2f, 0), new Vector3(1, 0.2f, 0) }, Blasts("BlastRadiusA"));
        Assert.Equal(1, Plays(4));
        Frames(1);
        Assert.True(wire == null);
    }

    [Fact]
    public void J34_BladeMine_throws_its_blades_that_hurt_a_zombie_or_stick_in_a_solid()
    {
        var mine = Place("BladeMine");
        var z = Fight();
        var blades = mine.transform.Find("BladesSet").Cast<Transform>().ToArray();
        // A blade still in the mine does nothing.
        Touch(blades[0], z);
        Assert.Equal("10", Health(z));

        Touch(mine, z);
        Frames(1);
        Assert.True(mine == null);
        // Once triggered, the mine is destroyed and its eight blades come loose, armed and named
        // ReadyBlade, each flying along its own forward at speed 350.
        Assert.Equal(8, blades.Count(b => b.name == "ReadyBlade" && b.parent == null && b.GetComponent<BMBlade_Scr>().enabled));
        Assert.Equal(blades[2].forward * 350, blades[2].GetComponent<Rigidbody>().velocity);

        Touch(blades[0], z);
        // A flying blade takes 6 health, 10 to 4, and is destroyed; one that hits the floor stops,
        // turns off its collider and leaves DustBlue where it stuck.
        Assert.Equal("4", Health(z));
        blades[1].SendMessage("OnTriggerEnter", GameObject.Find("Floor").GetComponent<BoxCollider>());
        Frames(1);
        Assert.True(blades[0] == null);
        Assert.Equal(Vector3.zero, blades[1].GetComponent<Rigidbody>().velocity);
        Assert.False(blades[1].GetComponent<BoxCollider>().enabled);
        Assert.Equal(blades[1].position, GameObject.Find("DustBlue").transform.position);
    }

    [Fact]
    public void J35_BlastRadius_does_6_damage()
    {
        Level.Start(300);
        var z = Fight();
        Touch(GameObject.Find("BlastRadiusA"), z);
        Assert.Equal("4", Health(z));
    }

    [Fact]
    public void J36_AutoGun_zone_reaches_20_units_and_it_shoots_three_times_then_goes()
    {
        var gun = Place("AutoGun");
        Assert.Equal(new Vector3(0, 0.5f, 20.5f), gun.transform.Find("TargHalo").position);
        var zone = gun.GetComponents<BoxCollider>()[1];
        Assert.True(zone.isTrigger);
        // The zone's depth is the halo's distance less 1, plus 0.024: √420.5 ≈ 20.506, so about
        // 19.530.
        Assert.Equal(0.024f + new Vector3(0, 0.5f, 20.5f).magnitude - 1, zone.size.z, 3);

        var z = Fight(20);
        for (int shot = 1; shot <= 3; shot++)
        {
            // The name counts the shots, Autogun_1 to Autogun_3.
            Assert.Equal("Autogun_" + shot, gun.name);
            Touch(gun, z);
        }
        // Three shots of 6 take health 20 to 2; each leaves a GunF copy with its flash on, and the
        // gun then hides its target.
        Assert.Equal("2", Health(z));
        Assert.Equal(3, Plays(1));
        Assert.Equal(3, gun.transform.Cast<Transform>().Count(t => t.name == "GunF(Clone)" && t.Find("Flash_1").GetComponent<MeshRenderer>().enabled));
        Assert.False(gun.transform.Find("Target").gameObject.activeSelf);
        Frames(1);
        Assert.True(gun == null);
    }

    [Fact]
    public void AutoGun_zone_ends_at_the_first_hit_and_is_set_up_again_when_a_wall_is_placed()
    {
        var gun = Place("AutoGun");
        // A mini wall 6 units ahead: placing it resets every auto gun, whose zone is built again a frame later.
        GameObject.Find("Item_C_Pos").transform.position = new Vector3(0, 0, 6);
        Press("MiniWall");
        Frames(2);
        // The wall's near face stops the sight line at z 5.75, short of the wall's centre at 6.
        var hit = new Vector3(0, 0.5f, 5.75f);
        Assert.Equal(hit, gun.transform.Find("TargHalo").position);
        var zones = gun.GetComponents<BoxCollider>();
        Assert.Equal(2, zones.Length);
        // √33.3125 ≈ 5.772, so the rebuilt zone is about 4.796 deep, and Target sits half that
        // distance back from the hit, at z ≈ 2.864.
        Assert.Equal(0.024f + hit.magnitude - 1, zones[1].size.z, 3);
        Assert.Equal(hit - new Vector3(0, 0, hit.magnitude / 2), gun.transform.Find("Target").position);
    }

    [Fact]
    public void J37_AutoSpear_fires_a_spear_that_sends_the_zombie_back_to_a_spawn_three_times_then_goes()
    {
        Level.Start(300);
        var z = Fight();
        // The auto spear is built by hand with its spear inert, so the check can show that firing
        // enables it.
        var m = Level.Build(new[] { "Autospear_1:BoxCollider,AutoSpear_Scr", "Autospear_1/Target", "Autospear_1/TargHalo",
            "Autospear_1/Spear:BoxCollider,SpearFly_Scr" });
        var gun = m["Autospear_1"];
        m["Autospear_1/Target"].transform.localPosition = new Vector3(0, 0.5f, 0.5f);
        m["Autospear_1/Spear"].GetComponent<BoxCollider>().enabled = false;
        m["Autospear_1/Spear"].GetComponent<SpearFly_Scr>().enabled = false;
        gun.GetComponent<AutoSpear_Scr>().SetUp_Target();
        // With the target at local (0, 0.5, 0.5), SetUp_Target sets the halo 10 units further, at
        // z 10.5.
        Assert.Equal(new Vector3(0, 0.5f, 10.5f), m["Autospear_1/TargHalo"].transform.position);

        Touch(gun, z);
        var spear = GameObject.Find("usedSpear");
        Assert.True(spear.GetComponent<BoxCollider>().enabled && spear.GetComponent<SpearFly_Scr>().enabled);
        Assert.Equal(gun.transform.forward * 750, spear.GetComponent<Rigidbody>().velocity);
        z.transform.position = new Vector3(0, 0, 5);
        Touch(spear, z);
        // The spear's hit sends the zombie to one of two spawn points and removes it from the
        // count, 600 to 599.
        Assert.Contains(z.transform.position, new[] { new Vector3(-5, 0, 20), new Vector3(5, 0, 20) });
        Assert.Equal("599", TextOf("ZRemain_Txt"));
        Frames(1);
        Assert.True(spear == null);

        Touch(gun, z);
        Touch(gun, z);
        Touch(gun, z);
        Assert.Equal(3, Plays(1));
        // After the further contacts the gun turns off its collider and hides its spear, and it is
        // destroyed about 50 frames later.
        Assert.False(gun.GetComponent<BoxCollider>().enabled || m["Autospear_1/Spear"].activeSelf);
        Assert.InRange(FramesUntil(() => gun == null), 49, 51);
    }

    [Fact]
    public void Spear_takes_three_zombies_then_goes()
    {
        Level.Start(300);
        Fight();
        var spear = Level.Build(new[] { "Spear_1:BoxCollider,Spear_Scr" })["Spear_1"];
        // Each touch renames the spear Spear_n, but only three zombies are taken: the count drops
        // by 3 to 597, and three ZAnim_ children hang on the spear.
        for (int i = 0; i < 4; i++) Touch(spear, Zomb(i));
        Assert.Equal("Spear_4", spear.name);
        Assert.Equal("597", TextOf("ZRemain_Txt"));
        Assert.Equal(3, spear.transform.Cast<Transform>().Count(t => t.name.StartsWith("ZAnim_")));
        Assert.InRange(FramesUntil(() => spear == null), 49, 51);
    }

    [Fact]
    public void J38_MiniWall_pushes_back_and_wears_down_over_five_hits()
    {
        var wall = Place("MiniWall");
        var z = Fight();
        var look = wall.transform.Find("Wall").GetComponent<Renderer>().material;
        for (int health = 4; health >= 0; health--)
        {
            // Each hit pushes the zombie 2 units back along its facing and lowers WHealth one
            // step, 4 down to 0, with the texture following down to MiniWall_1.
            Vector3 back = z.transform.position - z.transform.forward * 2;
            Touch(wall, z);
            Assert.Equal(back, z.transform.position);
            Assert.Equal(health.ToString(), wall.transform.Find("WHealth").GetChild(0).name);
            if (health > 0) Assert.Equal("MiniWall_" + health, look.mainTexture.name);
        }
        // At 0 the wall drops its tag, explodes once and is destroyed.
        Assert.Equal("Untagged", wall.tag);
        Assert.Equal(1, Plays(4));
        Frames(1);
        Assert.True(wall == null);
    }

    [Fact]
    public void J39_Bait_goes_and_its_zombies_get_a_new_goal()
    {
        var bait = Place("Bait");
        Fight();
        Transform Goal(int i) { return Zomb(i).transform.Find("NpcGoal").GetChild(0); }
        // Only zombie 0's goal is named Bait0, so only that zombie should be sent on when the bait
        // goes.
        Goal(0).name = "Bait0";
        Goal(1).name = "Elsewhere";
        Touch(bait, Zomb(0));
        Frames(1);
        Assert.True(bait == null);
        // The baited zombie gets Goal_1 and heads for (0, 0, -20), while zombie 1 keeps its goal.
        Assert.Equal("Goal_1", Goal(0).name);
        Assert.Equal(new Vector3(0, 0, -20), Zomb(0).GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Assert.Equal("Elsewhere", Goal(1).name);
    }

    [Fact]
    public void J40_RoadBlock_shows_stages_5_3_1_then_goes()
    {
        var block = Place("RoadBlock");
        var z = Fight();
        var stages = block.transform.Find("WHealth");
        string Shown() { return string.Join(",", stages.Cast<Transform>().Where(t => t.GetComponent<MeshRenderer>().enabled).Select(t => t.name)); }
        Vector3 back = z.transform.position - z.transform.forward * 2;
        // The first hit pushes the zombie 2 units back and leaves only the Block_Damaged stage
        // visible.
        Touch(block, z);
        Frames(1);
        Assert.Equal(back, z.transform.position);
        Assert.Equal(3, stages.childCount);
        Assert.Equal("Block_Damaged", Shown());
        Touch(block, z);
        Frames(1);
        Assert.Equal("Block_Broken", Shown());
        Touch(block, z);
        Frames(1);
        // The third hit removes every stage and the shadow and turns off the collider; the block
        // is gone about 49 frames later.
        Assert.Equal(0, stages.childCount);
        Assert.Null(block.transform.Find("Shad"));
        Assert.False(block.GetComponent<BoxCollider>().enabled);
        Assert.InRange(FramesUntil(() => block == null), 48, 50);
    }

    [Fact]
    public void J41_SpikeFloor_uses_its_three_spikes_one_by_one()
    {
        var floor = Place("SpikeFloor");
        var z = Fight(20);
        var spikes = floor.transform.Find("Spikes");
        Touch(spikes.GetChild(0), z);
        Touch(spikes.GetChild(1), z);
        Frames(1);
        // After two spikes are used, only Spike_3 remains, now at index 0.
        Assert.Equal("Spike_3", spikes.GetChild(0).name);
        var last = spikes.GetChild(0);
        Touch(last, z);
        // Three spikes of 6 take 20 to 2.
        Assert.Equal("2", Health(z));
        Assert.False(last.GetComponent<BoxCollider>().enabled || last.GetComponent<MeshRenderer>().enabled);
        Assert.InRange(FramesUntil(() => floor == null), 49, 51);
    }

    [Fact]
    public void J42_LazerWall_does_6_damage_a_contact_for_five_uses()
    {
        var wall = Place("LazerWall");
        var z = Fight(40);
        var lazers = wall.transform.Find("LWHealth");
        for (int left = 4; left >= 1; left--)
        {
            Touch(wall, z);
            Frames(1);
            // Each of the first four contacts removes one of the five lazers after a frame.
            Assert.Equal(left, lazers.childCount);
        }
        Touch(wall, z);
        Assert.True(wall.GetComponents<BoxCollider>().All(c => !c.enabled));
        Assert.False(lazers.GetChild(0).GetComponent<MeshRenderer>().enabled);
        Frames(1);
        Assert.True(wall == null);
        // Five contacts of 6 take 40 to 10, each playing the zhit sound.
        Assert.Equal("10", Health(z));
        Assert.Equal(5, Plays(11));
    }

    /// <summary>A turret whose sweep has found a fight's zombie (health 1000) and shot it once.</summary>
    static (GameObject turret, GameObject z) LockedTurret()
    {
        var turret = Place("Turret");
        var z = Fight(1000);
        // The zombie's body reaches the turret's head height, 30 degrees to the left: found by the sweep.
        z.transform.position = new Vector3(-3, 0, 5);
        z.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        // This runs until the first shot, worth 1 damage, lands.
        FramesUntil(() => Health(z) == "999");
        return (turret, z);
    }

    [Fact]
    public void J43_Turret_sweeps_locks_on_a_zombie_and_shoots_its_50_rounds()
    {
        var (turret, z) = LockedTurret();
        var head = turret.transform.Find("Head");
        // The head points straight at the zombie.
        Assert.Equal(z.transform.position - head.position, head.forward * (z.transform.position - head.position).magnitude);
        var hit = head.Find("SnHalo").position;
        // The sight line's first point lies at the halo's distance along the head's z axis.
        Assert.Equal((hit - head.position).magnitude, head.Find("SnLine").GetComponent<LineRenderer>().GetPosition(0).z, 3);

        FramesUntil(() => turret == null);
        // Fifty rounds take 1000 to 950, and one explosion plays as the turret goes.
        Assert.Equal("950", Health(z));
        Assert.Equal(1, Plays(4));
    }

    [Fact]
    public void Turret_shoots_what_stands_in_its_line_of_fire_and_sweeps_again_behind_a_wall()
    {
        var (turret, z) = LockedTurret();
        var head = turret.transform.Find("Head").position;
        // This point is the midpoint in x and z between the head and the zombie, at head height.
        var between = new Vector3((head.x - 3) / 2, head.y, (head.z + 5) / 2);
        var other = Zomb(1, 1000);
        other.transform.position = between;
        Frames(25);
        // The zombie standing in between takes the next shot, which leaves the locked one at 999.
        Assert.Equal(("999", "999"), (Health(z), Health(other)));

        other.transform.position = new Vector3(50, 0, -50);
        FramesUntil(() => Health(z) == "998");
        // With the other zombie moved away, the locked one is hit again; a Solid wall at the same
        // midpoint then blocks every shot for 1100 frames, and the turret survives.
        var wall = Obj("Wall", null, typeof(BoxCollider));
        wall.tag = "Solid";
        wall.transform.position = between;
        Frames(1100);
        Assert.True(turret != null);
        Assert.Equal("998", Health(z));
    }

    [Fact]
    public void J44_Blaster_blasts_five_times_from_its_target_zone_then_goes()
    {
        var blaster = Place("Blaster");
        var z = Fight();
        var target = blaster.GetComponent<Blaster_Scr>().blTarget;
        Assert.Same(GameObject.Find("RigidObj").transform, target.transform.parent);
        for (int i = 0; i < 5; i++) Touch(target, z);
        // Five touches give five blasts at the target's spot, (0, 0, 3), and both the blaster and
        // its target go a frame later.
        Assert.Equal(Enumerable.Repeat(new Vector3(0, 0, 3), 5), Blasts("BlastRadiusB"));
        Assert.Equal(5, Plays(4));
        Frames(1);
        Assert.True(blaster == null && target == null);
    }

    [Fact]
    public void Turret_and_blaster_go_at_once_when_a_zombie_touches_them()
    {
        var turret = Place("Turret");
        var blaster = Press("Blaster");
        var z = Fight();
        Touch(turret, z);
        Touch(blaster, z);
        // A direct touch untags each one and makes each explode once.
        Assert.Equal("Untagged", turret.tag);
        Assert.Equal(2, Plays(4));
        Frames(1);
        Assert.True(turret == null && blaster == null);
    }
}
