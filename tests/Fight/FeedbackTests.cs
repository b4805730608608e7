/*
 * Checks the level's feedback through public calls on scene scripts found by name: Effects_Scr
 * places effects, the audio object plays named sounds, and Info_Scr and PlayerInfo show timed
 * texts. Each test builds its scene, calls one method, then steps frames with Frames and reads
 * positions, enabled flags, texts and play counts. The frame counts in the assertions bracket each
 * timer, with one check just before its deadline and one just after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Effects, sounds and messages that show what happened.</summary>
public class FeedbackTests : FightScene
{
    [Fact]
    public void J51_Each_effect_code_places_or_copies_its_effect_then_puts_it_back_or_removes_it()
    {
        Level.Start(1);
        var fx = Lm<Effects_Scr>();
        var p = new Vector3(4, 2, 4);
        var floor = new Vector3(4, -1, 4);
        // These effects already exist in the scene and are moved to the spot. Each code is paired
        // with the object name it moves.
        var moved = new[] { ("S1", "ExploSmoke1"), ("S2", "ExploSmoke2"), ("BD_A", "DustBlue"), ("ZB_Sprd_1", "GreenBlood2"),
            ("GD_1", "GreyDust1"), ("DBlast_1", "DustBlast1"), ("DBlast_2", "DustBlast2") };
        // These effects are copied instead, each with where its copy must appear. Floor marks land
        // at y -1 rather than at the spot itself.
        var copied = new[] { ("Hit1", "EffectHit", p), ("Hit2", "EffectHit2", p), ("HLO_1", "ExploHaloA", p), ("FD_1", "FloorDamage", floor),
            ("BR_A", "BlastRadiusA", p), ("BR_B", "BlastRadiusB", p), ("F_Blood_1", "RedBlood", floor), ("ZB_Flr_1", "FloorBlood", floor), ("ZRed_1", "RedHaloA", p) };
        // Home positions are read before any effect is made, since Create_Effect moves these
        // objects away from them.
        var home = moved.Select(m => GameObject.Find(m.Item2).transform.position).ToArray();
        // Every code is fired at the same point p, plus Blast1 and S3, which are in neither list.
        // Blast1 is checked for an offset, while no assertion reads S3.
        foreach (var code in moved.Select(m => m.Item1).Concat(copied.Select(c => c.Item1)).Append("Blast1").Append("S3")) fx.Create_Effect(code, p);
        foreach (var (_, name) in moved) Assert.Equal(p, GameObject.Find(name).transform.position);
        // Blast1 gets an offset: for p (4,2,4) it ends at (4, 2.5, 5.5).
        Assert.Equal(p + new Vector3(0, 0.5f, 1.5f), GameObject.Find("Blast1").transform.position);
        // Copies are found by Unity's "(Clone)" suffix, so each code must make exactly one
        // instance named after its template.
        var copies = copied.Select(c => GameObject.Find(c.Item2 + "(Clone)")).ToArray();
        Assert.Equal(copied.Select(c => c.Item3), copies.Select(c => c.transform.position));
        // Index 4 is the BR_A entry, so the BlastRadiusA copy is expected to be parented under
        // RigidObj.
        Assert.Equal("RigidObj", copies[4].transform.parent.name);
        Frames(21);
        Assert.Equal(home, moved.Select(m => GameObject.Find(m.Item2).transform.position));
        // After 21 frames the copies split by list order. The Hit1, Hit2, BR_A and BR_B copies are
        // destroyed, while HLO_1, FD_1, F_Blood_1, ZB_Flr_1 and ZRed_1 remain.
        Assert.Equal(new[] { true, true, false, false, true, true, false, false, false }, copies.Select(c => c == null));
        Frames(1000);
        Assert.All(copies, c => Assert.True(c == null));
    }

    [Fact]
    public void J52_PlayEffect_plays_the_named_source_and_nothing_for_an_unknown_name()
    {
        var audio = Audio();
        // The fifteen names follow the order of the audio object's AudioSource components, and
        // name i must play source i.
        var names = new[] { "CameraRotate", "Gun", "ChangeWeap", "Electro", "Explosion", "GameWin", "TurretPlace", "DroneLift",
            "PlayerHurt", "GameState", "Run", "zhit", "Rocket", "Assault", "Sniper" };
        var sources = audio.GetComponents<AudioSource>();
        for (int i = 0; i < names.Length; i++)
        {
            audio.PlayEffect(names[i]);
            // After call i the first i+1 sources have each played once and the rest never, so each
            // name reaches only its own source.
            Assert.Equal(Enumerable.Range(0, 15).Select(k => k <= i ? 1 : 0), sources.Select(s => s.playCount));
        }
        // An unknown name and "ZHit", which differs from "zhit" only in case, both play nothing.
        audio.PlayEffect("Nothing");
        audio.PlayEffect("ZHit");
        Assert.All(sources, s => Assert.Equal(1, s.playCount));
    }

    [Fact]
    public void DroneLift_is_not_restarted_while_it_plays()
    {
        var audio = Audio();
        audio.PlayEffect("DroneLift");
        audio.PlayEffect("DroneLift");
        Frames(1);
        audio.PlayEffect("DroneLift");
        // The third call, one frame after the first, still counts as while the sound plays, so no
        // restart happens.
        Assert.Equal(1, audio.droneLift.playCount);
        Frames(1);
        audio.PlayEffect("DroneLift");
        // One frame later the source is free again and a call plays it a second time.
        Assert.Equal(2, audio.droneLift.playCount);
    }

    [Fact]
    public void J53_Info_and_player_messages_show_then_clear_and_the_status_hides_and_shows()
    {
        var bkg = Img("InfoBkg");
        var info = Obj("Info_Txt", null, typeof(Text), typeof(Info_Scr)).GetComponent<Info_Scr>();
        var msg = Txt("PlayerInfo_Txt");
        // Hide_Pos is where a hidden status goes. Putting it at (-9,-9,0) makes the hide show up
        // as a change of position.
        Obj("Hide_Pos").transform.position = new Vector3(-9, -9, 0);
        var status = Obj("Status", null, typeof(PlayerInfo));
        status.transform.position = new Vector3(1, 1, 0);
        // One frame runs the scripts' start-up, after which the player message must already be
        // hidden.
        Frames(1);
        Assert.False(msg.gameObject.activeSelf);
        info.ShowInfo("HELLO");
        Assert.True(info.infoText.enabled && bkg.enabled);
        Assert.Equal("HELLO", info.infoText.text);
        // The text is still up 99 frames after ShowInfo and gone 2 frames later, so it clears on
        // frame 100 or 101.
        Frames(99);
        Assert.Equal("HELLO", info.infoText.text);
        Frames(2);
        Assert.False(info.infoText.enabled || bkg.enabled);
        Assert.Equal("", info.infoText.text);
        // ShowExit uses the same timed text, which is off again after 101 frames.
        info.ShowExit();
        Assert.Equal("PRESS AGAIN TO EXIT ARENA", info.infoText.text);
        Frames(101);
        Assert.False(info.infoText.enabled);
        var playerInfo = status.GetComponent<PlayerInfo>();
        playerInfo.Ready_Message("READY");
        Assert.True(msg.gameObject.activeSelf);
        Assert.Equal("READY", msg.text);
        // The ready message is hidden 201 frames after it is shown.
        Frames(201);
        Assert.False(msg.gameObject.activeSelf);
        Time.timeScale = 0; // a message shown while paused stays up
        Frames(1);
        playerInfo.Ready_Message("PAUSED");
        // With time scale 0 the message timer does not advance, so five frames later the text
        // still reads PAUSED.
        Frames(5);
        Assert.Equal("PAUSED", msg.text);
        Time.timeScale = 1;
        // Hiding moves the status to Hide_Pos. Showing returns it to its earlier spot (1,1,0), so
        // that spot is kept between the two calls.
        playerInfo.Hide_PlayerStatus_Btn("hide");
        Assert.Equal(new Vector3(-9, -9, 0), status.transform.position);
        playerInfo.Hide_PlayerStatus_Btn("show");
        Assert.Equal(new Vector3(1, 1, 0), status.transform.position);
    }
}
