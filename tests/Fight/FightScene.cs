using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A level scene for the fight jobs, and the ways a player acts in it.</summary>
public abstract class FightScene : Scene
{
    protected static EnemyManager_Scr Enemies() { return GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>(); }
    protected static T Lm<T>() { return GameObject.Find("LevelManager").GetComponent<T>(); }
    protected static PlayerJoystick_Script Joy() { return GameObject.Find("Player").GetComponent<PlayerJoystick_Script>(); }
    protected static GameObject[] Zombs() { return GameObject.FindGameObjectsWithTag("Zomb"); }

    /// <summary>Adds one more scene object (a Spec line) at a spot, from a level's extra callback.</summary>
    protected static void Put(Dictionary<string, GameObject> m, string line, Vector3 at)
    {
        Level.Build(new[] { line }, m)[line.Split('#', ':')[0]].transform.position = at;
    }

    /// <summary>A level of the given round with its fight started, the joysticks apart on the
    /// screen (move left, aim right).</summary>
    protected static void Fight(int day, Action<Dictionary<string, GameObject>> extra = null)
    {
        Level.Start(day, extra: m =>
        {
            foreach (var n in new[] { "MoveFrame", "MoveHandle" }) m[n].transform.position = new Vector3(0.2f, 0.2f, 0);
            foreach (var n in new[] { "RotFrame", "RotHandle" }) m[n].transform.position = new Vector3(0.8f, 0.2f, 0);
            extra?.Invoke(m);
        });
        Enemies().StartFightPressed();
        Frames(1);
    }

    /// <summary>One finger on the screen at a joystick frame's spot plus an offset in pixels.</summary>
    protected static void Touch(string frame, float dx, float dy, TouchPhase phase)
    {
        Vector3 p = GameObject.Find(frame).transform.position;
        Input.touches = new[] { new Touch { position = new Vector2(p.x * Screen.width + dx, p.y * Screen.height + dy), phase = phase } };
    }

    /// <summary>Takes the weapon in hand with its slot's switch button.</summary>
    protected static void Take(string weap)
    {
        int slot = Enumerable.Range(1, 4).First(i => GameObject.Find("ItemPlace_" + i).transform.GetChild(0).name == weap);
        Press("WSwitch" + slot, Lm<PlayerInv_Scr>().WeaponSwitch);
    }

    /// <summary>Holds the aim stick for some frames.</summary>
    protected static void Aim(int holdFrames)
    {
        Touch("RotFrame", -40, 0, TouchPhase.Began);
        Frames(1);
        Touch("RotFrame", -40, 0, TouchPhase.Stationary);
        Frames(holdFrames - 1);
    }

    /// <summary>Lets the aim stick go.</summary>
    protected static void Release()
    {
        Touch("RotFrame", -40, 0, TouchPhase.Ended);
        Frames(1);
        Input.touches = new Touch[0];
    }
}
