using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The host's part for a level (Map_n) scene: the objects the level scripts find by name.
/// Each line is "path[#tag]:Component,Component"; a path's parent is built on an earlier line.</summary>
public static class Level
{
    /// <summary>
    /// Order matters: a child line such as "BigboyWeap/BBTarg" must come after its parent, or
    /// Build's dictionary lookup throws. "Audio_Effects" gets fifteen AudioSource components from
    /// the repeated name.
    /// </summary>
    static readonly string[] Spec = {
        "Canvas", "ScreenCenter_Pos", "Hide_Pos", "Item_C_Pos", "RigidObj", "ZombRigid", "Floor#Solid:BoxCollider",
        "Audio_Effects:" + string.Join(",", Enumerable.Repeat("AudioSource", 15)) + ",AudioEffects_Scr",
        // Player, its slots and the five weapons
        "Player#Player:PlayerJoystick_Script,PlayerCollision_Scr,BoxCollider,Rigidbody",
        "Player/Body", "Player/Body/ItemPlace_1", "Player/Body/ItemPlace_2", "Player/Body/ItemPlace_3", "Player/Body/ItemPlace_4",
        "Player/Body/Arms", "Player/Body/Arms/Arm_1", "Player/Body/Arms/Arm_2", "Player/Body/Arms/ItemPos", "Player/Body/Arms/ItemPos/ItemPos_2",
        "Player/Shad", "Player/Hip", "Player/Hip/Leg1", "Player/Hip/Leg_2",
        "SniperWeap#SniperWeap:Sniper_Scr", "AssaultWeap#AssaultWeap", "RocketWeap#RocketWeap:Rocket_Scr",
        "BigboyWeap#BigboyWeap", "BigboyWeap/BBTarg:SpriteRenderer", "HGWeap#HGWeap:BoxCollider,HG_Scr", "BBTClone:SpriteRenderer",
        "Dead_Player", "Dead_Farmer1", "Dead_OfficeMan1", "Dead_OfficeMan2", "Dead_OfficeMan3",
        // Level manager (after the message line, whose Start the manager's start-up wipe needs) and camera
        "Info_Txt:Text,Info_Scr", "InfoBkg:Image",
        "LevelManager:SaveLoad_Scr,Effects_Scr,Anim_Scr,AmmoManager_Scr,PlayerInv_Scr,PlayerManager,Video_Scr,Manager_Scr",
        "MainCamera#MainCamera:Camera,CameraControl_Script", "CamSecond:Camera", "CamMenu:CamMenu_Scr",
        "CamButtons", "ZoomIn", "ZoomOut", "Gears", "PauseBtn:Image",
        "MoveFrame:GUITexture,GUIAspectRatioScale", "MoveHandle:GUITexture,GUIAspectRatioScale",
        "RotFrame:GUITexture,GUIAspectRatioScale", "RotHandle:GUITexture,GUIAspectRatioScale", "RotBlock",
        // Set-up UI
        "ItemsScroll", "ItemsButtons", "StartFight_Btn", "OutOfPower", "PowerUsed", "Power_Txt:Text",
        "PlaceRemoveSelect", "Place_Btn", "Remove_Btn", "InvSelect", "InvItems",
        "DetonBtn", "DetonBtn/GotArrow:Image", "GrenadeBtn", "GrenadeBtn/GotArrow:Image", "Grenade_Txt:Text",
        "WeapSwitches", "HoldWeap_Image:Image", "WeapName_Txt:Text",
        "PlayerInfo_Txt:Text", "UnlockedItem_Img:Image",
        "UnlockedFrame:Unlocked_Scr", "UnlockedFrame/UnlockedItem_Txt:Text", "TutorialFrame:Tutorial_Scr",
        "AskFrame:AskFrame_Scr", "Ask_txt:Text", "Ask2_txt:Text", "ItemDesc_Txt:Text",
        "Ph_1:MeshRenderer", "Ph_2:MeshRenderer", "Ph_3:MeshRenderer", "Ph_4:MeshRenderer",
        "StateFrame", "LevelCleared_Txt:Text", "Cont_Txt:Text", "Lose_VideoFailed_Txt:Text", "VideoFailed_Txt:Text",
        "WatchVideo_Txt:Text", "Test_Txt:Text", "Gu_Clone1:Image", "Gu_Clone2:Image", "Gu_Clone3:Image", "TakenFrame", "TakenIcon",
        // Fight
        "EnemyManager:EnemyManager_Scr,ZAnim_Scr", "ZRemain_Txt:Text", "Day_Txt:Text", "ZDeadShade:Image",
        "Respawn_1#Respawn:MeshRenderer", "Respawn_2#Respawn:MeshRenderer", "Goal_1#Goal:BoxCollider,Goal_Scr",
        "Zomb#Zomb:BoxCollider,Rigidbody,NavMeshAgent", "Zomb/ZHealth", "Zomb/ZHealth/6", "Zomb/NpcGoal", "Zomb/NpcGoal/None",
        "Zomb/Hip", "Zomb/Hip/Leg1", "Zomb/Hip/Leg_2",
        "WeapAmmo#WeapAmmo:BoxCollider", "WeapAmmo/AmmoLight:SpriteRenderer",
        "Item_Grenade:Rigidbody,Grenade_Scr,SphereCollider", "Item_Grenade/Trail_1:TrailRenderer",
        "ZAnim_1", "ZAnim_2",
        // Effects that are reused or copied
        "GreenBlood2", "DustBlue", "ExploSmoke1", "ExploSmoke2", "Blast1", "GreyDust1", "DustBlast1", "DustBlast2",
        "EffectHit", "EffectHit2", "ExploHaloA", "FloorDamage", "BlastRadiusA:SphereCollider,BlastRadius_Scr",
        "BlastRadiusB:SphereCollider,BlastRadius_Scr", "RedBlood", "FloorBlood", "RedHaloA", "BloodPart", "DamageSmoke", "ExploSmoke",
    };

    /// <summary>
    /// Start expands each name into five lines. For example "Mine" gives "MineBtn:Image",
    /// "MineBtn/Cost:Text", "MineBtn/Count:Text", "MineBtn/Unlock_Mine" and "InvItems/Slot_Mine".
    /// </summary>
    static readonly string[] Items = { "Mine", "TripWire", "StickyMine", "Gas", "Dynamite", "BladeMine", "SpikeFloor",
        "LazerWall", "AutoGun", "RoadBlock", "Bait", "MiniWall", "Turret", "Blaster" };

    /// <summary>Saves the given round when above 0 (as a finished round would), then builds and starts a level scene
    /// and runs its first frame.</summary>
    public static void Start(int day, string scene = "Map_1", Action<Dictionary<string, GameObject>> extra = null)
    {
        // With a day of 0 or less, nothing is written and any save already in the data folder
        // stays as it is.
        if (day > 0) Save(day);
        Host.BeginScene(scene);
        var made = Build(Spec);
        var lines = new List<string>();
        // Each button line comes before its children, and "InvItems" already exists from Spec, so
        // every parent lookup resolves.
        foreach (var it in Items)
            lines.AddRange(new[] { it + "Btn:Image", it + "Btn/Cost:Text", it + "Btn/Count:Text", it + "Btn/Unlock_" + it, "InvItems/Slot_" + it });
        // Builds five switches, WSwitch0 to WSwitch4, each with its own GotArrow image and an
        // SAmmo text beside it.
        for (int i = 0; i < 5; i++) lines.AddRange(new[] { "WSwitch" + i + ":Image", "WSwitch" + i + "/GotArrow" + i + ":Image", "SAmmo" + i + ":Text" });
        // Builds 27 plain objects: ZA_0 to ZA_8, ZB_0 to ZB_8 and ZC_0 to ZC_8.
        for (int i = 0; i < 9; i++) lines.AddRange(new[] { "ZA_" + i, "ZB_" + i, "ZC_" + i });
        // This loop must run before the next one, because the next loop's F1 to F3 lines are
        // parented to each "GunBody/GunFlash" created here.
        foreach (var w in new[] { "SniperWeap", "AssaultWeap", "RocketWeap", "BigboyWeap", "HGWeap" })
            lines.AddRange(new[] { w + "/GunBody", w + "/GunBody/GunFlash:MeshRenderer" });
        foreach (var w in new[] { "SniperWeap", "AssaultWeap", "RocketWeap", "BigboyWeap", "HGWeap" }) // shot template, flash parts
            lines.AddRange(new[] { w + "/Bolt:BoxCollider,Bolt_scr,SpriteRenderer", w + "/Bolt/Trail:TrailRenderer", w + "/Bolt/BHalo:Behaviour",
                w + "/Bolt/BGlow:MeshRenderer", w + "/GunBody/GunFlash/F1:MeshRenderer", w + "/GunBody/GunFlash/F2:MeshRenderer", w + "/GunBody/GunFlash/F3:MeshRenderer" });
        // Only these three weapons get the ray, line and halo children.
        foreach (var w in new[] { "SniperWeap", "RocketWeap", "HGWeap" })
            lines.AddRange(new[] { w + "/SnRay", w + "/SnLine:LineRenderer", w + "/SnHalo:Behaviour" });
        // Passing the Spec dictionary lets these lines find parents from Spec, such as the weapons
        // and "InvItems", and adds them to the same map.
        Build(lines, made);
        made["MainCamera"].transform.position = new Vector3(0, 10, -10);
        made["Goal_1"].transform.position = new Vector3(0, 0, -20);
        made["Respawn_2"].transform.position = new Vector3(5, 0, 20);
        made["Respawn_1"].transform.position = new Vector3(-5, 0, 20);
        made["Zomb"].transform.position = new Vector3(0, 0, 30);
        made["Floor"].transform.position = new Vector3(0, -1, 0);
        made["Floor"].transform.localScale = new Vector3(100, 1, 100);
        // The callback runs after the default positions are set and before the scene starts, so
        // any position or field it sets replaces the defaults above.
        extra?.Invoke(made);
        Host.StartScene();
        // One frame lasts 1/60 s.
        Host.RunFrame(1f / 60f);
    }

    /// <summary>Writes the saved game the way a finished round does.</summary>
    public static void Save(int day, string nowMap = "Map_1")
    {
        // A throwaway object carries SaveLoad_Scr. It is removed at once, so it is not left in the
        // scene built afterwards.
        var s = new GameObject("Save").AddComponent<SaveLoad_Scr>();
        s.day = day; s.nowMap = nowMap; s.bestScore = day;
        s.Save();
        UnityEngine.Object.DestroyImmediate(s.gameObject);
    }

    /// <summary>
    /// Splits each line on ':' and then on '#'. For "Floor#Solid:BoxCollider" this gives the path
    /// "Floor", the tag "Solid" and one BoxCollider. A repeated path replaces the earlier
    /// dictionary entry, but the earlier object stays in the scene.
    /// </summary>
    public static Dictionary<string, GameObject> Build(IEnumerable<string> spec, Dictionary<string, GameObject> made = null)
    {
        made = made ?? new Dictionary<string, GameObject>();
        foreach (var line in spec)
        {
            var parts = line.Split(':');
            var pathTag = parts[0].Split('#');
            string path = pathTag[0];
            // For "BigboyWeap/BBTarg", slash is 10, so the object is named "BBTarg" and is
            // parented to made["BigboyWeap"]. With no slash, slash is -1 and the whole path
            // becomes the name.
            int slash = path.LastIndexOf('/');
            var g = new GameObject(path.Substring(slash + 1));
            // Passing false keeps the child's default local transform, so the child sits at its
            // parent's origin.
            if (slash > 0) g.transform.SetParent(made[path.Substring(0, slash)].transform, false);
            if (pathTag.Length > 1) g.tag = pathTag[1];
            if (parts.Length > 1)
                foreach (var c in parts[1].Split(',')) g.AddComponent(TypeOf(c));
            made[path] = g;
        }
        return made;
    }

    /// <summary>
    /// Searches the game assembly first and then the UnityEngine assembly, taking the first
    /// Component type with that simple name. First throws if no type matches.
    /// </summary>
    static Type TypeOf(string name)
    {
        return new[] { typeof(PlayerInv_Scr).Assembly, typeof(GameObject).Assembly }
            .SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }
}
