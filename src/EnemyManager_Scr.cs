/*
 * Runs the zombie side of a round. At scene start it hides the tagged zombie templates and spawn
 * markers and shows the kill target, which is two per day. When the fight button is pressed it
 * refills the player's ammo and clones a day-based number of zombies at random spawn points. Each
 * frame it swings the legs of listed zombies whose agent is on. Kills go through ReduceHealth,
 * which counts down the remaining total, sends the body back to a spawn point while enough zombies
 * remain and destroys it otherwise. The last kill reports a win, zooms the camera and clears loot;
 * earlier kills may drop ammo after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;


public class EnemyManager_Scr : MonoBehaviour

{
    //Script
    private SaveLoad_Scr saveLoad_Scr;
    private Effects_Scr effects_Scr;
    private PlayerJoystick_Script joy_Scr;
    //Object
    public List<GameObject> zTypes = new List<GameObject>();
    /// <summary>
    /// Live clones made by CreateZomb. Destroyed clones stay in the list and compare equal to null
    /// in Unity, which MoveZombs checks for.
    /// </summary>
    public List<GameObject> zombs = new List<GameObject>(); //make list of zomb objects
    GameObject[] spawn;
    //Int
    int z_MakeAmnt;
    /// <summary>
    /// Half-range of the leg swing along local z, and its speed in units per second; both are used
    /// by MoveLegs.
    /// </summary>
    float legDist;
    float legSpd;
    //Text
    Text zRemain_Txt;
    /// <summary>
    /// Zombies still to be killed this round. Show_ZAmount sets it and Show_Deduct_ZRemain counts
    /// it down.
    /// </summary>
    public int zAmnt;
    //- - - - -
    GameObject zDeadShade;
    /// <summary>
    /// How many zombies stand on the field at once, set from the day in StartFightPressed.
    /// RespawnZomb recycles a body only while zAmnt is at least this value.
    /// </summary>
    int zStartCreate;

    // Use this for initialization
    void Start()
    {
        //Script- - - - -
        saveLoad_Scr = GameObject.Find("LevelManager").GetComponent<SaveLoad_Scr>();
        effects_Scr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        joy_Scr = GameObject.Find("Player").GetComponent<PlayerJoystick_Script>();
        //Object- - - - -
        zTypes = new List<GameObject>(GameObject.FindGameObjectsWithTag("Zomb"));
        //Int- - - - -
        z_MakeAmnt = 2;
        legDist = 0.07f;
        legSpd = 1.5f;
        //Text- - - - -
        zRemain_Txt = GameObject.Find("ZRemain_Txt").GetComponent<Text>();
        zAmnt = 0;
        //- - - - -
        zDeadShade = GameObject.Find("ZDeadShade");
        zDeadShade.GetComponent<Image>().enabled = false;
        zStartCreate = 0;

        //Events
        if (GameObject.FindWithTag("Respawn") != null)
        {
            // spawn stays null when the scene has no Respawn objects, and CreateZomb checks the
            // same tag before indexing it.
            spawn = GameObject.FindGameObjectsWithTag("Respawn");
            foreach (GameObject sp in spawn)
            {
                sp.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Templates are disabled before any clone exists, so only clones walk.
        SetUp_ZombiesAtStart();
        Show_ZAmount();
        GameObject.Find("Day_Txt").GetComponent<Text>().text = "ROUND " + saveLoad_Scr.day;
    }

    // Update is called once per frame
    void Update()
    {
        MoveZombs();
    }

    void MoveZombs()
    {
        foreach (GameObject g in zombs)
        {
            // A zombie being killed has its agent switched off, so its legs stop during that time.
            if (g != null && g.GetComponent<NavMeshAgent>().enabled == true)
            {
                MoveLegs(g.transform.Find("Hip"));
            }
        }

    }

    public void StartFightPressed()
    {
        // A timeScale of 0 means the game is paused, so the press is ignored.
        if (Time.timeScale != 0) //If game not being Pasused
        {
            GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>().Save_SetUp();
            GameObject.Find("CamMenu").GetComponent<CamMenu_Scr>().camSecond.SetActive(false);//SecondCamera
            if (GameObject.Find("StartFight_Btn") != null)
            { Destroy(GameObject.Find("StartFight_Btn")); }
            if (GameObject.Find("ItemsScroll") != null)
            { Destroy(GameObject.Find("ItemsScroll")); }
            if (GameObject.Find("ItemsButtons") != null)
            { Destroy(GameObject.Find("ItemsButtons")); }
            if (GameObject.Find("UnlockedFrame") != null)
            { Destroy(GameObject.Find("UnlockedFrame")); }
            //Script- - - - -
            PlayerJoystick_Script joy_Scr = GameObject.Find("Player").GetComponent<PlayerJoystick_Script>();
            PlayerInv_Scr playerInv_Scr = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();
            // Back to place mode, so walking over traps in the fight does not take them back.
            playerInv_Scr.placeRemove_State = "Place";
            AmmoManager_Scr ammoManager_Scr = GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>();
            //Give Ammo------										
            playerInv_Scr.plyGrenade = playerInv_Scr.grenadeMax;
            GameObject.Find("LevelManager").GetComponent<PlayerManager>().Status_Show("Show_Grenade");
            // Each weapon is refilled to its maximum before the first zombie appears.
            joy_Scr.ammo_Rocket = joy_Scr.ammo_Rocket_Max;
            joy_Scr.ammo_Bigboy = joy_Scr.ammo_Bigboy_Max;
            joy_Scr.ammo_Sniper = joy_Scr.ammo_Sniper_Max;
            joy_Scr.ammo_Assault = joy_Scr.ammo_Assault_Max;
            ammoManager_Scr.Ammo_Add("RocketWeap", false);
            ammoManager_Scr.Ammo_Add("BigboyWeap", false);
            ammoManager_Scr.Ammo_Add("SniperWeap", false);
            ammoManager_Scr.Ammo_Add("AssaultWeap", false);

            //GuiScale
            GameObject.Find("RotFrame").GetComponent<GUIAspectRatioScale>().NewGrowSize();
            GameObject.Find("MoveFrame").GetComponent<GUIAspectRatioScale>().NewGrowSize();

            GameObject.Find("RotHandle").GetComponent<GUIAspectRatioScale>().NewGrowSize();
            GameObject.Find("MoveHandle").GetComponent<GUIAspectRatioScale>().NewGrowSize();
            // Days 1 to 19 put day + 1 zombies on the field, and any day above 19 puts 20; day 5,
            // for example, gives 6. A day of 0 or less leaves the earlier value, which starts at
            // 0.
            switch (saveLoad_Scr.day)
            {
                case 1: zStartCreate = 2; break;
                case 2: zStartCreate = 3; break;
                case 3: zStartCreate = 4; break;
                case 4: zStartCreate = 5; break;
                case 5: zStartCreate = 6; break;
                case 6: zStartCreate = 7; break;
                case 7: zStartCreate = 8; break;
                case 8: zStartCreate = 9; break;
                case 9: zStartCreate = 10; break;
                case 10: zStartCreate = 11; break;
                case 11: zStartCreate = 12; break;
                case 12: zStartCreate = 13; break;
                case 13: zStartCreate = 14; break;
                case 14: zStartCreate = 15; break;
                case 15: zStartCreate = 16; break;
                case 16: zStartCreate = 17; break;
                case 17: zStartCreate = 18; break;
                case 18: zStartCreate = 19; break;
                case 19: zStartCreate = 20; break;
            }
            if (saveLoad_Scr.day > 19) { zStartCreate = 20; }
            CreateZomb(zStartCreate);
        }
    }

    void Show_ZAmount()
    {
        // Two kills are needed per day, so day 3 needs 6.
        zAmnt = saveLoad_Scr.day * z_MakeAmnt;
        zRemain_Txt.text = zAmnt.ToString();
    }

    void Show_Deduct_ZRemain()
    {
        // The guard keeps the count from dropping below zero. Once it is zero, PlayerManager is
        // told the player won.
        if (zAmnt > 0)
        {
            zAmnt -= 1;
            ZDeadShade();
        }
        if (zAmnt == 0)
        {
            GameObject.Find("LevelManager").GetComponent<PlayerManager>().PlayerState("Won");
        }
        zRemain_Txt.text = zAmnt.ToString();
    }

    void ZDeadShade()
    {
        // Cancels the visual and its pending hide first so that back-to-back kills restart the flash.
        CancelInvoke("ZShade_Disable");
        // Hides the shade at once so it can be shown fresh below.
        ZShade_Disable();
        zDeadShade.GetComponent<Image>().enabled = true;
        // deltaTime divided by timeScale is about one unscaled frame, so at a timeScale of 1 the
        // flash lasts roughly twenty frames at the current frame rate.
        Invoke("ZShade_Disable", 20 * Time.deltaTime / Time.timeScale);
    }
    void ZShade_Disable()
    {
        zDeadShade.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Speed rises in bands by day. Up to day 50 it is exactly 2, days 51–100 give a random value
    /// from 2 to 2.5, days 101–200 give 2.5 to 3, and above 200 it is 2.5 to 3.5. Day 120, for
    /// example, returns a value between 2.5 and 3.
    /// </summary>
    public float randZSpeed()
    {
        //Z speed - - - - -
        float spd = 2f;
        if (saveLoad_Scr.day > 200)
        {
            spd = Random.Range(spd + 0.5f, spd + 1.5f);
        }
        else
        {
            if (saveLoad_Scr.day > 100)
            {
                spd = Random.Range(spd + 0.5f, spd + 1f);
            }
            else
            {
                if (saveLoad_Scr.day > 50)
                {
                    spd = Random.Range(spd, spd + 0.5f);
                }
                else
                {
                    if (saveLoad_Scr.day > 0)
                    {
                        spd = 2;
                    }
                }
            }
        }
        return spd;
    }



    void SetUp_ZombiesAtStart()
    {
        foreach (GameObject z in zTypes)
        {
            // Templates get a speed as well, though each clone is given its own speed in
            // CreateZomb.
            z.GetComponent<NavMeshAgent>().speed = randZSpeed();
            z.GetComponent<NavMeshAgent>().enabled = false;
            z.SetActive(false);
        }
    }

    public void CreateZomb(int _zAmnt)
    {
        if (GameObject.FindWithTag("Respawn") != null)
        {
            for (int i = 0; i < _zAmnt; i++)
            {
                // Integer Random.Range excludes its upper bound, so any template and any spawn
                // point can be picked.
                int randIndex = Random.Range(0, zTypes.Count);
                GameObject zClone = Instantiate(zTypes[randIndex]);
                // Instantiate adds a suffix to the name. Restoring the template's name lets
                // RespawnZomb find the matching template by name.
                zClone.name = zTypes[randIndex].name;

                int randSpawnIndex = Random.Range(0, spawn.Length);
                zClone.transform.position = spawn[randSpawnIndex].transform.position;
                // The agent is enabled before its speed is set, and the clone is active before
                // Get_Goal gives it a destination.
                zClone.GetComponent<NavMeshAgent>().enabled = true;
                zClone.GetComponent<NavMeshAgent>().speed = randZSpeed();

                //Find and Parent
                zClone.transform.parent = GameObject.Find("ZombRigid").transform;
                zClone.SetActive(true);

                //move choose & go
                Get_Goal(zClone);
                zombs.Add(zClone);
            }
        }
    }

    public void Get_Goal(GameObject _z)
    {
        if (GameObject.FindWithTag("Goal") != null)
        {
            //rand Goal - - - - -
            int moveChoose = Random.Range(0, 5);
            if (moveChoose == 0)
            {
                if (GameObject.FindWithTag("Bait") != null)
                {
                    GameObject[] allBaits = GameObject.FindGameObjectsWithTag("Bait");
                    int randBait = Random.Range(0, allBaits.Length);
                    string goalName = allBaits[randBait].name;
                    // The target's name is written onto the first child of NpcGoal, recording
                    // which object this zombie is heading for.
                    _z.transform.Find("NpcGoal").transform.GetChild(0).name = goalName;
                    //Move- - - - -
                    _z.transform.LookAt(allBaits[randBait].transform);
                    _z.GetComponent<NavMeshAgent>().destination = allBaits[randBait].transform.position;
                }
                else
                {
                    moveChoose = 1;
                }
            }
            if (moveChoose > 0)
            {
                GameObject[] allGoals = GameObject.FindGameObjectsWithTag("Goal");
                int randGoalIndex = Random.Range(0, allGoals.Length);
                string goalName = allGoals[randGoalIndex].name;
                _z.transform.Find("NpcGoal").transform.GetChild(0).name = goalName;
                //Move- - - - -
                _z.transform.LookAt(allGoals[randGoalIndex].transform);
                _z.GetComponent<NavMeshAgent>().destination = allGoals[randGoalIndex].transform.position;
            }
        }
    }
    

    /// <summary>
    /// Swings the hip's two children in opposite directions. The first child's name holds the
    /// state. While it is named "Leg1" it moves forward until its local z reaches legDist (0.07),
    /// then it is renamed "Leg2" and moves back to -0.07. At legSpd 1.5 one stroke of 0.14 takes
    /// about 0.09 seconds. The tests use the position read before this frame's move, so the flip
    /// comes one frame after the limit is passed.
    /// </summary>
    public void MoveLegs(Transform hipTrans)
    {
        // The legs' local positions are in the hip's own space, where the hip sits at the origin.
        Vector3 hipPos = Vector3.zero;

        Transform leg1Trans = hipTrans.GetChild(0).transform;
        Transform leg2Trans = hipTrans.GetChild(1).transform;

        Vector3 leg1Pos = leg1Trans.localPosition;

        if (leg1Trans.name == "Leg1")
        {
            if (leg1Pos.z < hipPos.z + legDist)
            {
                leg1Trans.Translate(Vector3.forward * legSpd * Time.deltaTime);
                leg2Trans.Translate(Vector3.back * legSpd * Time.deltaTime);   
            }

            if (leg1Pos.z >= hipPos.z + legDist)
            {
                leg1Trans.name = "Leg2";
            }
        }
        else
        {
            if (leg1Trans.name == "Leg2")
            {
                if (leg1Pos.z > hipPos.z - legDist)
                {
                    leg1Trans.Translate(Vector3.back * legSpd * Time.deltaTime);
                    leg2Trans.Translate(Vector3.forward * legSpd * Time.deltaTime);
                }

                if (leg1Pos.z <= hipPos.z - legDist)
                {
                    leg1Trans.name = "Leg1";
                }

            }

        }


    }

    public void ReduceHealth(GameObject _z, int health, int reduce)
    {
        // health is local to this call, and only the name written below keeps the new value.
        health -= reduce;
        // Health is stored as the name of the ZHealth child. health is the value the caller read from
        // there, and the new value is written back.
        _z.transform.Find("ZHealth").transform.GetChild(0).transform.name = health.ToString();
        //Effects- - - - -
        effects_Scr.Create_Effect("ZB_Sprd_1", _z.transform.position);//Spread
        effects_Scr.Create_Effect("Hit1", _z.transform.position); //Spread
        if (health <= 0)
        {
            // With the collider off, the body takes no more hits; RespawnZomb turns it back on if
            // it recycles the zombie.
            _z.gameObject.GetComponent<BoxCollider>().enabled = false;
            // The position is saved before RespawnZomb warps the body, so the floor effect, the
            // animation and the loot use the spot where it died.
            Vector3 _zPos = _z.transform.position;
        effects_Scr.Create_Effect("ZB_Flr_1", _zPos);
        GetComponent<ZAnim_Scr>().ZAnim(_zPos);


            // RespawnZomb lowers zAmnt, so the loot check below sees the count after this kill.
            RespawnZomb(_z.gameObject);
            //Effects- - - - -
            // The last death wins the round and clears the loot, so it drops none.
            if (zAmnt > 0) { StartCoroutine(Create_Loot(_zPos)); }
        }
    }


    public void RespawnZomb(GameObject _z)
    {
        _z.GetComponent<NavMeshAgent>().enabled = false;

        // Counting down first means the recycle test uses the new remaining total. For day 3,
        // zStartCreate is 4 and zAmnt is 6: the first two deaths leave 5 and 4 and are recycled,
        // and the next four leave 3, 2, 1 and 0 and are destroyed. The field never holds more
        // zombies than remain.
        Show_Deduct_ZRemain();
        if (zAmnt > zStartCreate - 1)
        {
            switch (_z.name)
            {
                // Objects named "Zomb" get their health reset to 6; other types get the health of
                // their template.
                case "Zomb": _z.transform.Find("ZHealth").GetChild(0).transform.name = "6"; break;
                // zTypes.Find looks up the template by the name CreateZomb copied onto the clone
                // and copies that template's health name.
                default: _z.transform.Find("ZHealth").GetChild(0).transform.name = zTypes.Find(t => t.name == _z.name).transform.Find("ZHealth").GetChild(0).name; break;
            }
            //Move to spawn- - - - -
            int randSpawnIndex = Random.Range(0, spawn.Length);
            // The zombie goes to a random spawn point, then its agent and collider come back on
            // and it picks a new goal.
            _z.GetComponent<NavMeshAgent>().Warp(spawn[randSpawnIndex].transform.position);
            _z.GetComponent<NavMeshAgent>().enabled = true;
            _z.GetComponent<BoxCollider>().enabled = true;
            //Move- - - - -
            Get_Goal(_z);
        }
        else
        {
            if (zAmnt <= zStartCreate - 1)
            {
                Destroy(_z);
            }

        }

        //Transition
        if (zAmnt == 0)
        {
            // Destroy takes effect only at the end of the frame, so the last zombie's transform
            // can still be aimed at here. A field of view of 6 gives a tight zoom.
            GameObject.Find("MainCamera").transform.LookAt(_z.transform);
            GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView = 6;

            // Scaling the dust objects to zero hides them.
            GameObject.Find("DustBlast1").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("DustBlast2").transform.localScale = new Vector3(0f, 0f, 0f);

            if (GameObject.FindGameObjectsWithTag("WeapAmmo").Length > 0)
            {
                // All WeapAmmo-tagged objects are removed when the round ends.
                GameObject[] allLoot = GameObject.FindGameObjectsWithTag("WeapAmmo");
                int lootAmount = allLoot.Length;
                for (int i = 0; i < lootAmount; i++)
                {
                    Destroy(allLoot[i].gameObject);
                }
            }
        }
    }

    //Coroutine
    IEnumerator Create_Loot(Vector3 _zPos)
    {
        // At a timeScale of 1 this waits about ten frames before the drop.
        yield return new WaitForSeconds(10 * Time.deltaTime / Time.timeScale);
        //Loot Random
        int randLoot = Random.Range(0, 13);
        GameObject lootClone = null;
        // The scene object named WeapAmmo is copied for each drop, and its height is reused so
        // drops sit at the same level.
        float weap_Y = GameObject.Find("WeapAmmo").transform.position.y;
        //Destroy if not pick after set time
        float timer = 400;
        //Sniper/Rocket
        int snLimit = 5;
        int rocLimit = 5;
        int snAmmo = joy_Scr.ammo_Sniper;
        int rocAmmo = joy_Scr.ammo_Rocket;
        // When both sniper and rocket ammo are below 5, the roll becomes 10 or 11 with even odds,
        // so a sniper or rocket drop is certain.
        if (snAmmo < snLimit && rocAmmo < rocLimit)
        {
            int both = Random.Range(0, 2);
            if (both == 0) { randLoot = 10; }
            else if (both == 1) { randLoot = 11; }
        }
        //Loot
        if (randLoot == 1)
        {
            lootClone = Instantiate(GameObject.Find("WeapAmmo"));
            // Clones are renamed, so GameObject.Find("WeapAmmo") still finds the original. The tag
            // lets RespawnZomb clear drops at round end.
            lootClone.name = "GrenadeAmmo";
            lootClone.tag = "WeapAmmo";
        }
        else if (randLoot == 9)
        {
            lootClone = Instantiate(GameObject.Find("WeapAmmo"));
            lootClone.name = "AssaultAmmo";
            lootClone.tag = "WeapAmmo";
        }
        else if (randLoot == 10)
        {
            lootClone = Instantiate(GameObject.Find("WeapAmmo"));
            lootClone.name = "SniperAmmo";
            lootClone.tag = "WeapAmmo";
        }

        else if (randLoot == 11)
        {
            lootClone = Instantiate(GameObject.Find("WeapAmmo"));
            lootClone.name = "RocketAmmo";
            lootClone.tag = "WeapAmmo";
        }
        else if (randLoot == 12)
        {
            lootClone = Instantiate(GameObject.Find("WeapAmmo"));
            lootClone.name = "BigboyAmmo";
            lootClone.tag = "WeapAmmo";
        }

        if (lootClone != null)
        {
            // At a timeScale of 1, a drop nobody picks up is destroyed after about 400 frames.
            Destroy(lootClone, timer * Time.deltaTime / Time.timeScale);
            lootClone.transform.Find("AmmoLight").GetComponent<SpriteRenderer>().enabled = false;
            // The drop takes the x and z of the death spot and the height of WeapAmmo.
            lootClone.transform.position = new Vector3(_zPos.x, weap_Y, _zPos.z);
            lootClone.GetComponent<BoxCollider>().enabled = true;
        }
    }



}
