/*
 * Drives small scenes frame by frame to check allies, screen effects, the touch recorder and spawn
 * placement, asserting on transforms, components and counts. The two ally tests share Ally, which
 * starts a round-1 fight and sets up one ally. The other tests begin Map_1, create their objects,
 * start the scene, then step frames. Zombs, Faced and Bolts query the scene each time they are
 * read, so they reflect the current frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Contact;

/// <summary>Allies (J55), visual helpers (J56), the touch recorder (J57) and spawn markers (J58).</summary>
public class WorldTests : Scene
{
    /// <summary>A round-1 level in fight (two zombies) with an ally built at (0,0,-10): a trigger body
    /// without gravity and a disabled Bolt to copy.</summary>
    static GameObject Ally(params string[] spec)
    {
        // The extra hook gives the Item_Grenade object a SphereCollider.
        Level.Start(1, extra: m => m["Item_Grenade"].AddComponent<SphereCollider>());
        Fight();
        // The ally's key is the first spec up to any colon, so
        // "Dog:BoxCollider,Rigidbody,LegendDog_Scr" indexes the built objects by "Dog".
        var ally = Level.Build(spec)[spec[0].Split(':')[0]];
        ally.transform.position = new Vector3(0, 0, -10);
        ally.GetComponent<BoxCollider>().isTrigger = true;
        ally.GetComponent<Rigidbody>().useGravity = false;
        // The template Bolt is disabled so Bolts, which counts only enabled Bolt_scr, sees only
        // fired copies.
        ally.transform.Find("Bolt").GetComponent<Bolt_scr>().enabled = false;
        return ally;
    }
    static GameObject[] Zombs => GameObject.FindGameObjectsWithTag("Zomb");
    /// <summary>The zombie the ally faces, which it walks to.</summary>
    static GameObject Faced(GameObject ally)
    {
        // First throws if no zombie lies within half a degree of the ally's forward, which fails
        // the test.
        return Zombs.First(z => Vector3.Angle(ally.transform.forward, z.transform.position - ally.transform.position) < 0.5f);
    }
    /// <summary>
    /// Only children of RigidObj named Destroy, tagged Bolt and with Bolt_scr enabled are counted.
    /// </summary>
    static int Bolts => GameObject.Find("RigidObj").transform.Cast<Transform>().Count(t => t.name == "Destroy" && t.tag == "Bolt" && t.GetComponent<Bolt_scr>().enabled);

    [Fact]
    public void J55_Dog_walks_to_a_zombie_attacks_on_contact_and_falls_after_its_kills()
    {
        var dog = Ally("Dog:BoxCollider,Rigidbody,LegendDog_Scr", "Dog/Walk", "Dog/Walk/Hip", "Dog/Walk/Hip/Leg1", "Dog/Walk/Hip/Leg2",
            "Dog/Attack", "Dog/Bolt:BoxCollider,Rigidbody,Bolt_scr", "Dog/Shad");
        dog.GetComponent<LegendDog_Scr>().LegendDog_Start();
        Frames(10);
        // Read after the ally has turned, so the zombie it faces is the one it walks to.
        var z = Faced(dog);
        // 10 to 20 units a second.
        Assert.InRange(dog.transform.position.z + 10, 1.4f, 3.4f);

        int kills = 0;
        // The cap of 30 keeps the loop finite if the dog never falls.
        for (; dog.GetComponent<BoxCollider>().isTrigger && kills < 30; kills++)
        {
            Touch(dog, z);
            // The touch that makes it fall clears isTrigger and breaks before kills++, so if the
            // twelfth touch ends it, kills is 11.
            if (!dog.GetComponent<BoxCollider>().isTrigger) break;
            Assert.True(dog.transform.Find("Attack").gameObject.activeSelf);
            // Each attack adds exactly one fired bolt, so the count tracks the touches so far.
            Assert.Equal(kills + 1, Bolts);
            Assert.InRange(FramesUntil(() => dog.transform.Find("Walk").gameObject.activeSelf), 29, 31);
        }
        Assert.InRange(kills, 10, 19);
        Assert.True(dog.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(Vector3.back * 800, dog.GetComponent<Rigidbody>().velocity);
        Assert.False(dog.GetComponent<LegendDog_Scr>().enabled);
        // Unity's == null is true once the object is destroyed, which here is about 200 frames
        // after the fall.
        Assert.InRange(FramesUntil(() => dog == null), 199, 201);
    }

    [Fact]
    public void J55_Marine_walks_to_a_zombie_fires_throws_a_grenade_and_dies_on_contact()
    {
        var marine = Ally("Marine:BoxCollider,Rigidbody,Marine_Scr", "Marine/Hip", "Marine/Hip/Leg1", "Marine/Hip/Leg2",
            "Marine/Bolt:BoxCollider,Rigidbody,SpriteRenderer,Bolt_scr", "Marine/Shad");
        marine.GetComponent<Marine_Scr>().Marine_Start();
        Frames(45);
        var z = Faced(marine);
        // Precision 1 means the distance must round to 1.5 at one decimal place.
        Assert.Equal(1.5f, Vector3.Distance(new Vector3(0, 0, -10), marine.transform.position), 1);
        Assert.Equal(2, Bolts);
        Assert.Equal(2, Plays(1));

        // Every 50 frames it picks a move; seeded so the pick (6 to 9 of 0 to 99) is a throw.
        int seed = 0;
        // Finds the smallest seed whose first Range(0, 100) falls in 6 to 9.
        do Random.InitState(++seed); while (Random.Range(0, 100) is < 6 or > 9);
        // Reseeding before every frame makes whichever frame picks the move draw that same value,
        // within 10 frames.
        for (int i = 0; i < 10 && GameObject.Find("Grenade") == null; i++) { Random.InitState(seed); Frames(1); }
        var grenade = GameObject.Find("Grenade");
        Assert.True(grenade.transform.Find("Trail_1").GetComponent<TrailRenderer>().enabled);
        Assert.InRange(grenade.GetComponent<Rigidbody>().velocity.magnitude, 500, 1000);

        Touch(marine, z);
        // Both the trigger and the script must be off after contact.
        Assert.False(marine.GetComponent<BoxCollider>().isTrigger || marine.GetComponent<Marine_Scr>().enabled);
        Assert.Equal(Vector3.up * 800, marine.GetComponent<Rigidbody>().velocity);
        // Exactly one BlastRadiusB blast, placed at the marine.
        Assert.Equal(new[] { marine.transform.position }, Blasts("BlastRadiusB"));
        Assert.Equal(1, Plays(4));
        Assert.InRange(FramesUntil(() => marine == null), 799, 801);
    }

    [Fact]
    public void J56_Pain_fade_and_glow_grow_then_remove_themselves()
    {
        Host.BeginScene("Map_1");
        Obj("ScreenCenter_Pos").transform.position = new Vector3(3, 4, 0);
        var pain = Obj("Pain", null, typeof(Pain_Scr)).transform;
        var fade = Obj("Fade", null, typeof(StartFade_Scr)).transform;
        var glow = Obj("Glow", null, typeof(GlowRound_Scr)).transform;
        Host.StartScene();
        glow.GetComponent<GlowRound_Scr>().Start_GlowRound();
        Frames(10);
        Assert.Equal(new Vector3(2, 2, 1), pain.localScale);
        Assert.Equal(new Vector3(3, 3, 1), fade.localScale);
        Assert.Equal(new Vector3(3, 4, 0), fade.position);
        Assert.True(glow.localScale.x > 1);
        // z grows five times as fast as x, both from 1: x at 1.2 gives z at 2.0.
        Assert.Equal(5 * (glow.localScale.x - 1), glow.localScale.z - 1, 3);

        Assert.InRange(FramesUntil(() => glow == null), 19, 21);
        // Pain is already gone by the time the glow is destroyed.
        Assert.True(pain == null);
        Assert.InRange(FramesUntil(() => fade == null), 70, 72);
    }

    [Fact]
    public void J57_Touch_recorder_keeps_states_and_counts_and_the_handle_follows_the_second_touch()
    {
        Host.BeginScene("Map_1");
        var handle = Obj("MoveHandle").transform;
        var rec = Obj("Joysticks", null, typeof(Move_Scr)).GetComponent<Move_Scr>();
        Host.StartScene();
        Frames(1);
        Assert.Equal(("Up", "Up"), (rec.joy_Move, rec.joy_Rot));

        Input.touches = new[] { new Touch { position = new Vector2(10, 20) }, new Touch { position = new Vector2(300, 40) } };
        // The recorded count is the touch count at call time, so Move gets 2 and Rot, after the
        // list is cut to one touch, gets 1.
        rec.Move_Touched("Down");
        Input.touches = Input.touches.Take(1).ToArray();
        rec.Rot_Touched("Down");
        Assert.Equal(("Down", 2, "Down", 1), (rec.joy_Move, rec.moveMouse, rec.joy_Rot, rec.rotMouse));
        // The handle follows the second touch, not the first.
        Input.touches = new[] { new Touch(), new Touch { position = new Vector2(120, 80) } };
        Frames(1);
        Assert.Equal(new Vector3(120, 80, 0), handle.position);

        rec.Move_Touched("Up");
        Input.touches = new[] { new Touch(), new Touch { position = new Vector2(500, 500) } };
        Frames(1);
        // After Move goes Up, the handle stays put even though the second touch moved.
        Assert.Equal(new Vector3(120, 80, 0), handle.position);

        // Pressed with one finger, the handle follows that finger.
        Input.touches = new[] { new Touch { position = new Vector2(60, 70) } };
        rec.Move_Touched("Down");
        Frames(1);
        Assert.Equal(new Vector3(60, 70, 0), handle.position);
    }

    [Fact]
    public void J58_Spawn_markers_are_hidden_and_a_zombie_is_put_on_one()
    {
        Host.BeginScene("Map_1");
        var marks = new[] { new Vector3(-5, 0, 20), new Vector3(5, 0, 20) };
        var renderers = marks.Select(p =>
        {
            var g = Obj("Respawn", null, typeof(MeshRenderer));
            g.tag = "Respawn";
            g.transform.position = p;
            return g.GetComponent<MeshRenderer>();
        }).ToArray();
        var enemies = Obj("EnemyManager", null, typeof(EnemyManager_Scr)).GetComponent<EnemyManager_Scr>();
        enemies.enabled = false;
        var z = Obj("Zombie", null, typeof(NavMeshAgent));
        var spawner = Obj("SpawnManager", null, typeof(SpawnManager_Scr)).GetComponent<SpawnManager_Scr>();
        Host.StartScene();
        Frames(1);
        // Every marker's renderer is off after the first frame.
        Assert.All(renderers, r => Assert.False(r.enabled));
        Assert.Same(enemies, spawner.enemyManager_Scr);
        // Each of the five placements must land exactly on one of the two markers.
        for (int i = 0; i < 5; i++)
        {
            spawner.FindSpawnArea(z);
            Assert.Contains(z.transform.position, marks);
        }
    }
}
