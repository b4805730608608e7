/*
 * Tests how a round ends and how the game moves on through PlayerManager: losing at a goal,
 * winning, continuing with or without an ad, and restarting. Each test ends a round by damage, a
 * goal trigger or a direct PlayerState call. It then reads the state frame's texts, the time scale
 * and the camera. Then it calls NextBattle or RestartGame and, one frame later, checks
 * Host.SceneLog and what a new SaveLoad_Scr reads back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>How a round ends and what comes after it.</summary>
public class RoundTests : FightScene
{
    /// <summary>The saved game as the next scene reads it.</summary>
    static SaveLoad_Scr Saved() { return new GameObject("Saved").AddComponent<SaveLoad_Scr>(); }
    static bool Shown(string name) { return GameObject.Find(name).GetComponent<Text>().enabled; }
    /// <summary>
    /// A scene load is under way when the canvas's last child is a copy of Loading_frame.
    /// </summary>
    static bool Loading() { var c = GameObject.Find("Canvas").transform; return c.GetChild(c.childCount - 1).name == "Loading_frame(Clone)"; }

    [Fact]
    public void J47_A_zombie_at_a_goal_loses_zooms_there_and_moves_the_body()
    {
        // A goal object tagged Goal, with a BoxCollider and Goal_Scr, is added at (7,0,-5).
        Fight(1, m => Put(m, "Goal_OfficeMan2#Goal:BoxCollider,Goal_Scr", new Vector3(7, 0, -5)));
        var goal = GameObject.Find("Goal_OfficeMan2");
        var z = Zombs()[0];
        // The player walking in is ignored, and the goal keeps its tag.
        goal.SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
        Assert.Equal("Goal", goal.tag);
        // A zombie reaching the goal untags it and fails the round.
        goal.SendMessage("OnTriggerEnter", z.GetComponent<Collider>());
        Assert.Equal("Untagged", goal.tag);
        Assert.Equal("FAILED", TextOf("LevelCleared_Txt"));
        var cam = GameObject.Find("MainCamera");
        Assert.Equal(6f, cam.GetComponent<Camera>().fieldOfView);
        // The camera zooms to field of view 6 and turns to face the goal within 0.1 degrees.
        Assert.True(Vector3.Angle(cam.transform.forward, goal.transform.position - cam.transform.position) < 0.1f);
        // The body paired by name, Dead_OfficeMan2 for Goal_OfficeMan2, is moved onto the goal.
        Assert.Equal(goal.transform.position, GameObject.Find("Dead_OfficeMan2").transform.position);
        Frames(1);
        Assert.True(goal == null && z == null);
    }

    [Fact]
    public void J48_A_won_round_pauses_on_its_frame_and_a_free_continue_loads_the_next_day()
    {
        // ScreenCenter_Pos is put at (1,2,0) so the state frame's move there can be seen.
        Fight(2, m => m["ScreenCenter_Pos"].transform.position = new Vector3(1, 2, 0));
        // In the sound test's source order, source 9 is GameState.
        int states = Contact.Plays(9);
        while (Zombs().Length > 0) { Enemies().ReduceHealth(Zombs()[0], 1, 1); Frames(1); }
        Assert.Equal(("CLEARED!!!", "NEXT ROUND!!!"), (TextOf("LevelCleared_Txt"), TextOf("Cont_Txt")));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("StateFrame").transform.position);
        // While free continues remain, neither video text shows.
        Assert.False(Shown("WatchVideo_Txt") || Shown("VideoFailed_Txt"));
        Assert.Null(GameObject.Find("MoveFrame"));
        Assert.Null(GameObject.Find("GrenadeBtn"));
        Assert.Equal(states + 1, Contact.Plays(9));
        // NextBattle sets time back to 1 and shows the loading frame at once. The scene itself
        // loads after the next frame.
        Lm<PlayerManager>().NextBattle();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Loading());
        Frames(1);
        Assert.Equal(new[] { "Map_1" }, Host.SceneLog);
        var s = Saved();
        // After winning day 2 the save reads day 3, best score 3 and vidAmnt 2.
        Assert.Equal((3, 3, 2), (s.day, s.bestScore, s.vidAmnt));
    }

    [Fact]
    public void Without_free_continues_the_ad_must_be_finished_unless_debug_buttons_skip_it()
    {
        Fight(1);
        // With no free continues left, the lose screen asks for a video.
        Lm<SaveLoad_Scr>().vidAmnt = 0;
        Lm<PlayerManager>().PlayerState("Lose");
        Assert.Equal(("FAILED", "TRY AGAIN!!!"), (TextOf("LevelCleared_Txt"), TextOf("Cont_Txt")));
        Assert.True(Shown("WatchVideo_Txt"));
        // The failure text is hidden first so each failed try shows it again.
        GameObject.Find("Lose_VideoFailed_Txt").GetComponent<Text>().enabled = false;
        // A failed or skipped ad shows the failure text and loads nothing.
        foreach (var r in new[] { ShowResult.Failed, ShowResult.Skipped })
        {
            Advertisement.NextResult = r;
            Lm<PlayerManager>().NextBattle();
            Frames(1);
            Assert.True(Shown("Lose_VideoFailed_Txt"));
            Assert.Empty(Host.SceneLog);
        }
        Advertisement.NextResult = ShowResult.Finished;
        Lm<PlayerManager>().NextBattle();
        Frames(1);
        Assert.Equal(new[] { "Map_1" }, Host.SceneLog);
        // A finished ad after a loss keeps day 1 and saves vidAmnt as 3.
        Assert.Equal((1, 3), (Saved().day, Saved().vidAmnt));

        // With a DebugBtns object in the level, NextBattle loads at once even with vidAmnt 0 and
        // no ad result set.
        Fight(1, m => Level.Build(new[] { "DebugBtns" }, m));
        Lm<SaveLoad_Scr>().vidAmnt = 0;
        Lm<PlayerManager>().NextBattle();
        Frames(1);
        Assert.Equal(new[] { "Map_1", "Map_1" }, Host.SceneLog);
    }

    [Fact]
    public void J49_RestartGame_keeps_only_the_tutorial_flag_saves_day_1_and_goes_to_the_menu()
    {
        Fight(5);
        Assert.True(PlayerPrefs.HasKey("plp"));
        // Time is stopped first to show that RestartGame sets it back to 1.
        Time.timeScale = 0;
        Lm<PlayerManager>().RestartGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Loading());
        // PlayerPrefs keep TutShown while the plp key written by the fight is gone.
        Assert.True(PlayerPrefs.HasKey("TutShown"));
        Assert.False(PlayerPrefs.HasKey("plp"));
        Frames(1);
        Assert.Equal(new[] { "MainMenu" }, Host.SceneLog);
        // The saved day is reset to 1.
        Assert.Equal(1, Saved().day);
    }
}
