using System;
using System.Linq;
using UnityEngine;

/// <summary>A level's fight and its zombies meeting traps and allies through trigger contacts.</summary>
public static class Contact
{
    /// <summary>Starts the fight; returns its first zombie with the given health (ZHealth's child name).</summary>
    public static GameObject Fight(int health = 10)
    {
        GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().StartFightPressed();
        Host.RunFrame(1f / 60f);
        return Zomb(0, health);
    }
    public static GameObject Zomb(int i, int health = 10)
    {
        var z = GameObject.FindGameObjectsWithTag("Zomb")[i];
        z.transform.Find("ZHealth").GetChild(0).name = health.ToString();
        return z;
    }
    public static string Health(GameObject z) { return z.transform.Find("ZHealth").GetChild(0).name; }
    public static void Touch(GameObject trap, GameObject z) { trap.SendMessage("OnTriggerEnter", z.GetComponent<BoxCollider>()); }
    public static void Touch(Transform trap, GameObject z) { Touch(trap.gameObject, z); }
    /// <summary>Plays of one sound: 1 Gun, 4 Explosion, 8 PlayerHurt, 9 GameState, 11 zhit.</summary>
    public static int Plays(int source) { return GameObject.Find("Audio_Effects").GetComponents<AudioSource>()[source].playCount; }
    /// <summary>Where the copies of a blast radius (BR_A: "BlastRadiusA", BR_B: "BlastRadiusB") are.</summary>
    public static Vector3[] Blasts(string name)
    {
        return GameObject.Find("RigidObj").transform.Cast<Transform>().Where(t => t.name == name + "(Clone)").Select(t => t.position).ToArray();
    }
    /// <summary>Runs frames until the condition holds (at most 2000); returns how many ran.</summary>
    public static int FramesUntil(Func<bool> done)
    {
        int n = 0;
        while (!done() && n < 2000) { Host.RunFrame(1f / 60f); n++; }
        return n;
    }
}
