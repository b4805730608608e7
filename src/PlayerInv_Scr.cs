/*
 * Runs the item-placement phase for the player: a daily token budget, fourteen placeable item
 * types that each have a cost, a per-type cap and an unlock day, plus grenades, a dynamite
 * detonator and five weapon slots. Start looks up scene objects by name and sets the numbers. It
 * then rebuilds any saved layout through CreateItem, which charges tokens, and CheckForHacks
 * finally compares that charge with the day's budget. Placing, refunding through Return_Power,
 * saving and clearing all share powerAmnt and count live items by tag. An item's tag is therefore
 * what the caps, labels and saves see.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Reads SaveLoad_Scr, PlayerManager, Anim_Scr and AmmoManager_Scr with GetComponent, so those
/// components must be on this same GameObject. Every other dependency is found by GameObject name
/// or by tag, so renaming a scene object, a child or a tag breaks the matching lookup at run time
/// rather than at compile time.
/// </summary>
public class PlayerInv_Scr : MonoBehaviour
{
    //Scripts
    AudioEffects_Scr audioEffects_Scr;
    Anim_Scr anim_Scr;
    /// <summary>
    /// Found by the name "Player". Its position and rotation anchor grenade throws and the rotation
    /// of every item placed from the buttons, and its collider and Rigidbody are touched by
    /// PlaceRemove and the mini wall branch.
    /// </summary>
    GameObject player;
    SaveLoad_Scr saveLoad_Scr;
    PlayerManager playerManager;
    /// <summary>
    /// Message line found through Info_Txt and used for most feedback text. Grenade_Throw and a few
    /// other spots look Info_Scr up again by name instead of using this field.
    /// </summary>
    Info_Scr info_Scr;

    //VAR SETUP
    public int healthMax;
    public int grenadeMax;

    /// <summary>
    /// Current health and grenades. plyGrenade drops by one per throw, and
    /// PlayerManager.Status_Show redraws both on the HUD.
    /// </summary>
    public int plyHealth;
    public int plyGrenade;

    //Power Points
    int power_Limit;
    int powerTimesAmnt;
    int power_Total;
    int powerAmnt;

    //Set up Inventory Buttons
    GameObject mine_Btn;
    GameObject stickyMine_Btn;
    GameObject tripWire_Btn;
    GameObject bladeMine_Btn;
    GameObject gas_Btn;
    GameObject autoGun_Btn;
    GameObject miniWall_Btn;
    GameObject dynamite_Btn;
    GameObject roadBlock_Btn;
    GameObject spikeFloor_Btn;
    GameObject turret_Btn;
    GameObject lazerWall_Btn;
    GameObject blaster_Btn;
    GameObject bait_Btn;

    /// <summary>
    /// The button last passed to Show_SelectIcon. ShowItem_Description opens the guide page named
    /// after it, for example "MineBtn".
    /// </summary>
    GameObject selectedItem;

    //COST FOR EACH
    int mineCost;
    int stickymineCost;
    int tripwireCost;
    int bladeMineCost;
    int gasCost;
    int autogunCost;
    int miniWallCost;
    int dynamiteCost;
    int roadBlockCost;
    int spikeFloorCost;
    int turretCost;
    int lazerWallCost;
    int blasterCost;
    int baitCost;

    //SET MAX AMOUNT PER PLAY
    int mineMax;
    int stickymineMax;
    int tripwireMax;
    int bladeMineMax;
    int gasMax;
    int autogunMax;
    int miniWallMax;
    int dynamiteMax;
    int roadBlockMax;
    int spikeFloorMax;
    int turretMax;
    int lazerWallMax;
    int blasterMax;
    int baitMax;

    //ITEM UNLOCK
    int mine_Unlock;
    int stickymine_Unlock;
    int tripwire_Unlock;
    int bladeMine_Unlock;
    int gas_Unlock;
    int autogun_Unlock;
    int miniWall_Unlock;
    int dynamite_Unlock;
    int roadBlock_Unlock;
    int spikeFloor_Unlock;
    int turret_Unlock;
    int lazerWall_Unlock;
    int blaster_Unlock;
    int bait_Unlock;

    /// <summary>
    /// Public, but Start reassigns it by name. It is looked up before being hidden because
    /// GameObject.Find only returns active objects. The stored reference is what later lets
    /// CreateItem, Return_Power and Clear_SetUp show or hide it again.
    /// </summary>
    public GameObject detonBtn;
    public GameObject grenadeBtn;

    public GameObject itemsScroll;
    public GameObject weapSwitches;

    public GameObject wSwitch_0;
    public GameObject wSwitch_1;
    public GameObject wSwitch_2;
    public GameObject wSwitch_3;
    public GameObject wSwitch_4;

    public GameObject itemsButtons;
    public GameObject startFightBtn;

    /// <summary>
    /// Found while still active and then hidden in Start. Show_NoMorePower and Show_PowerUsed flash
    /// them, each with a timed Invoke that hides it again.
    /// </summary>
    public GameObject outOfPower;
    public GameObject powerUsed;

    /// <summary>
    /// Holds either "Place" or "Remove". PlaceRemove switches it, and Items_Place forces it back to
    /// "Place". Because it is public, other scripts can read the current mode.
    /// </summary>
    public String placeRemove_State;

    // Start is called before the first frame update
    void Start()
    {
        // The references come first because every later step in Start uses them. SaveLoad_Scr in
        // particular must be present before its day is read for the budget.
        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
        anim_Scr = GetComponent<Anim_Scr>();
        player = GameObject.Find("Player");

        saveLoad_Scr = GetComponent<SaveLoad_Scr>();
        playerManager = GetComponent<PlayerManager>();
        info_Scr = GameObject.Find("Info_Txt").GetComponent<Info_Scr>();

        healthMax = 4;
        grenadeMax = 3;

        plyHealth = healthMax;
        plyGrenade = grenadeMax;

        //INT MAX POWER GAINED AVAILABLE
        power_Limit = 200;

        //TIMES THE NUMBER OF DAYS
        powerTimesAmnt = 2;

        //MULTIPLY DAYS PLAYED BY 2
        power_Total = saveLoad_Scr.day * powerTimesAmnt;

        //CHECK FOR LIMIT
        if(power_Total >= power_Limit)
        {
            // Worked example: day 37 gives 37 × 2 = 74 tokens, and day 150 gives 300, which is
            // clamped here to 200. Any day from 100 onward therefore gets the full 200-token
            // budget.
            power_Total = power_Limit;
        }

        //SET POWER TO POWER TOTAL
        powerAmnt = power_Total;

        //GET POWER BUTTONS
        mine_Btn = GameObject.Find("MineBtn");
        // The buttons must be active at this point, since GameObject.Find skips inactive objects.
        // A missing button leaves its field null, and its first use in Get_ItemCost fails.
        stickyMine_Btn = GameObject.Find("StickyMineBtn");
        tripWire_Btn = GameObject.Find("TripWireBtn");
        bladeMine_Btn = GameObject.Find("BladeMineBtn");
        gas_Btn = GameObject.Find("GasBtn");
        autoGun_Btn = GameObject.Find("AutoGunBtn");
        miniWall_Btn = GameObject.Find("MiniWallBtn");
        dynamite_Btn = GameObject.Find("DynamiteBtn");
        roadBlock_Btn = GameObject.Find("RoadBlockBtn");
        spikeFloor_Btn = GameObject.Find("SpikeFloorBtn");
        turret_Btn = GameObject.Find("TurretBtn");
        lazerWall_Btn = GameObject.Find("LazerWallBtn");
        blaster_Btn = GameObject.Find("BlasterBtn");
        bait_Btn = GameObject.Find("BaitBtn");

        //CLEAR SLOTS
        selectedItem = null;
       
        //SETUP COSTS
        mineCost = 2;
        tripwireCost = 4;
        stickymineCost = 4;
        gasCost = 4;
        dynamiteCost = 4;

        bladeMineCost = 6;
        spikeFloorCost = 6;
        lazerWallCost = 8;

        autogunCost = 8;
        roadBlockCost = 10;
        baitCost = 10;

        miniWallCost = 6;
        turretCost = 10;
        blasterCost = 10;

        //SETUP AMOUNT / ROUND
        mineMax = 10;
        tripwireMax = 10;
        stickymineMax = 10;
        gasMax = 20;
        dynamiteMax = 20;

        bladeMineMax = 10;
        spikeFloorMax = 10;
        lazerWallMax = 10;

        autogunMax = 5;
        roadBlockMax = 10;
        baitMax = 5;

        miniWallMax = 10;
        turretMax = 5;
        blasterMax = 10;

        //SETUP UNLOCK
        mine_Unlock = 1;
        // Unlock days rise in the same order as the slots in ArrangeItems and the checks in
        // SetUp_UnlockLimit, from day 1 for the mine to day 300 for the blaster.
        tripwire_Unlock = 5;
        stickymine_Unlock = 10;
        gas_Unlock = 15;
        dynamite_Unlock = 20;
        bladeMine_Unlock = 25;
        spikeFloor_Unlock = 30;
        lazerWall_Unlock = 40;
        autogun_Unlock = 50;
        roadBlock_Unlock = 80;
        bait_Unlock = 100;
        miniWall_Unlock = 150;
        turret_Unlock = 200;
        blaster_Unlock = 300;

        //HIDING OBJECTS
        //SET DETONATOR OBJECT FALSE
        detonBtn = GameObject.Find("DetonBtn");
        // Hidden straight away. CreateItem shows it again when a dynamite is placed, and that can
        // happen a few lines later if Load_SetUp restores a saved layout that contains dynamite.
        detonBtn.SetActive(false);
        grenadeBtn = GameObject.Find("GrenadeBtn");

        //GET SCROLL INVENTORIES
        itemsScroll = GameObject.Find("ItemsScroll");
        weapSwitches = GameObject.Find("WeapSwitches");

        //GET WEAPONS
        wSwitch_0 = GameObject.Find("WSwitch0");
        wSwitch_1 = GameObject.Find("WSwitch1");
        wSwitch_2 = GameObject.Find("WSwitch2");
        wSwitch_3 = GameObject.Find("WSwitch3");
        wSwitch_4 = GameObject.Find("WSwitch4");

        //ITEMS BUTTONS
        itemsButtons = GameObject.Find("ItemsButtons");
        startFightBtn = GameObject.Find("StartFight_Btn");

        outOfPower = GameObject.Find("OutOfPower");
        powerUsed = GameObject.Find("PowerUsed");

        //HIDE SELECT IMAGE FOR DETONATORS
        detonBtn.transform.Find("GotArrow").GetComponent<Image>().enabled = false;
        grenadeBtn.transform.Find("GotArrow").GetComponent<Image>().enabled = false;

        //DISPLAY OBJECTS FALSE
        outOfPower.SetActive(false);
        powerUsed.SetActive(false);

        // Draws the starting health and grenade counts that were just set.
        playerManager.Status_Show("Show_Health");
        playerManager.Status_Show("Show_Grenade");

        placeRemove_State = "Place";

        wSwitch_0.transform.Find("GotArrow0").GetComponent<Image>().enabled = false;
        wSwitch_1.transform.Find("GotArrow1").GetComponent<Image>().enabled = false;
        wSwitch_2.transform.Find("GotArrow2").GetComponent<Image>().enabled = false;
        wSwitch_3.transform.Find("GotArrow3").GetComponent<Image>().enabled = false;
        wSwitch_4.transform.Find("GotArrow4").GetComponent<Image>().enabled = false;

        //INVENTORY SETUP
        Get_ItemCost();
        Load_SetUp();
        ShowPower();
        ArrangeItems();
        SetUp_UnlockLimit();
        PlaceWeapons();
        // Mine is the first slot and the first unlock, so the selection frame and the description
        // text start on it. This also sets selectedItem before any guide request.
        Show_SelectIcon(GameObject.Find("MineBtn").transform);

        //hack mode?
        CheckForHacks();
    }

    /// <summary>
    /// Moves each button onto the world position of one child of InvItems, so the slot order comes
    /// from the hierarchy under InvItems and not from where the buttons were placed in the scene.
    /// The order used runs by unlock day, from 1 to 300. InvItems needs at least 14 children, or
    /// GetChild fails.
    /// </summary>
    void ArrangeItems()
    {
        Vector3[] locPos = new Vector3[14];

        //ARRANGE ITEMS
        Transform invItemsObj = GameObject.Find("InvItems").transform;

        locPos[0] = invItemsObj.GetChild(0).transform.position; //MINE
        locPos[1] = invItemsObj.GetChild(1).transform.position; //TRIP WIRE
        locPos[2] = invItemsObj.GetChild(2).transform.position; //STICKY MINE
        locPos[3] = invItemsObj.GetChild(3).transform.position; //GAS
        locPos[4] = invItemsObj.GetChild(4).transform.position; //DYNAMITE
        locPos[5] = invItemsObj.GetChild(5).transform.position; //BLADE MINE
        locPos[6] = invItemsObj.GetChild(6).transform.position; //SPIKE FLOOR
        locPos[7] = invItemsObj.GetChild(7).transform.position; //LAZER WALL
        locPos[8] = invItemsObj.GetChild(8).transform.position; //AUTO GUN
        locPos[9] = invItemsObj.GetChild(9).transform.position; //ROAD BLOCK
        locPos[10] = invItemsObj.GetChild(10).transform.position; //BAIT
        locPos[11] = invItemsObj.GetChild(11).transform.position; //MINI WALL
        locPos[12] = invItemsObj.GetChild(12).transform.position; //TURRET
        locPos[13] = invItemsObj.GetChild(13).transform.position; //BLASTER

        mine_Btn.transform.position = locPos[0];
        tripWire_Btn.transform.position = locPos[1];
        stickyMine_Btn.transform.position = locPos[2];
        gas_Btn.transform.position = locPos[3];
        dynamite_Btn.transform.position = locPos[4];
        bladeMine_Btn.transform.position = locPos[5];
        spikeFloor_Btn.transform.position = locPos[6];
        lazerWall_Btn.transform.position = locPos[7];
        autoGun_Btn.transform.position = locPos[8];
        roadBlock_Btn.transform.position = locPos[9];
        bait_Btn.transform.position = locPos[10];
        miniWall_Btn.transform.position = locPos[11];
        turret_Btn.transform.position = locPos[12];
        blaster_Btn.transform.position = locPos[13];

        Array.Clear(locPos, 0, locPos.Length);
    }

    public void SetUp_UnlockLimit()
    {
        // Reads the day from LevelManager's SaveLoad_Scr through a fresh lookup, not from the
        // cached saveLoad_Scr field.
        int round = GameObject.Find("LevelManager").GetComponent<SaveLoad_Scr>().day;
        // Stays empty unless some item is unlocked for the first time. The checks run in ascending
        // day order, so when several items unlock at once the last one checked sets the banner
        // text and image.
        string unlockItem = string.Empty;
        // A DebugBtns object in the scene unlocks every item. It does not set the first-time
        // markers and does not show the unlock banner.
        if(GameObject.Find("DebugBtns") != null)
        {
            Destroy(GameObject.Find("Unlock_Mine"));
            Destroy(GameObject.Find("Unlock_TripWire"));
            Destroy(GameObject.Find("Unlock_StickyMine"));
            Destroy(GameObject.Find("Unlock_Gas"));
            Destroy(GameObject.Find("Unlock_Dynamite"));

            Destroy(GameObject.Find("Unlock_BladeMine"));
            Destroy(GameObject.Find("Unlock_SpikeFloor"));
            Destroy(GameObject.Find("Unlock_LazerWall"));

            Destroy(GameObject.Find("Unlock_AutoGun"));
            Destroy(GameObject.Find("Unlock_RoadBlock"));
            Destroy(GameObject.Find("Unlock_Bait"));

            Destroy(GameObject.Find("Unlock_MiniWall"));
            Destroy(GameObject.Find("Unlock_Turret"));
            Destroy(GameObject.Find("Unlock_Blaster"));
        }
        else
        {
            //1
            if(round >= mine_Unlock)
            {
                // Removing the overlay child is what Items_Place tests when it treats the item as
                // unlocked.
                Destroy(GameObject.Find("Unlock_Mine"));
                // The PlayerPrefs key is a one-time marker, and only its existence is tested, so
                // the banner appears on the first run that reaches the day and not after. Worked
                // example: a first run on day 12 with no markers sets markers for mine, trip wire
                // and sticky mine, and the banner shows STICKY MINE with its sprite.
                if(!PlayerPrefs.HasKey("Unlock_Mine"))
                {
                    PlayerPrefs.SetString("Unlock_Mine", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = mine_Btn.GetComponent<Image>().sprite;
                    unlockItem = "MINE";
                }
            }
            //5
            if (round >= tripwire_Unlock)
            {
                Destroy(GameObject.Find("Unlock_TripWire"));
                if (!PlayerPrefs.HasKey("Unlock_TripWire"))
                {
                    PlayerPrefs.SetString("Unlock_TripWire", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = tripWire_Btn.GetComponent<Image>().sprite;
                    unlockItem = "TRIP WIRE";
                }
            }
            //10
            if (round >= stickymine_Unlock)
            {
                Destroy(GameObject.Find("Unlock_StickyMine"));
                if (!PlayerPrefs.HasKey("Unlock_StickyMine"))
                {
                    PlayerPrefs.SetString("Unlock_StickyMine", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = stickyMine_Btn.GetComponent<Image>().sprite;
                    unlockItem = "STICKY MINE";
                }
            }
            //15
            if (round >= gas_Unlock)
            {
                Destroy(GameObject.Find("Unlock_Gas"));
                if (!PlayerPrefs.HasKey("Unlock_Gas"))
                {
                    PlayerPrefs.SetString("Unlock_Gas", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = gas_Btn.GetComponent<Image>().sprite;
                    unlockItem = "GAS";
                }
            }
            //20
            if (round >= dynamite_Unlock)
            {
                Destroy(GameObject.Find("Unlock_Dynamite"));
                if (!PlayerPrefs.HasKey("Unlock_Dynamite"))
                {
                    PlayerPrefs.SetString("Unlock_Dynamite", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = dynamite_Btn.GetComponent<Image>().sprite;
                    unlockItem = "DYNAMITE";
                }
            }
            //25
            if (round >= bladeMine_Unlock)
            {
                Destroy(GameObject.Find("Unlock_BladeMine"));
                if (!PlayerPrefs.HasKey("Unlock_BladeMine"))
                {
                    PlayerPrefs.SetString("Unlock_BladeMine", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = bladeMine_Btn.GetComponent<Image>().sprite;
                    unlockItem = "BLADE MINE";
                }
            }
            //30
            if (round >= spikeFloor_Unlock)
            {
                Destroy(GameObject.Find("Unlock_SpikeFloor"));
                if (!PlayerPrefs.HasKey("Unlock_SpikeFloor"))
                {
                    PlayerPrefs.SetString("Unlock_SpikeFloor", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = spikeFloor_Btn.GetComponent<Image>().sprite;
                    unlockItem = "SPIKE";
                }
            }
            //40
            if (round >= lazerWall_Unlock)
            {
                Destroy(GameObject.Find("Unlock_LazerWall"));
                if (!PlayerPrefs.HasKey("Unlock_LazerWall"))
                {
                    PlayerPrefs.SetString("Unlock_LazerWall", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = lazerWall_Btn.GetComponent<Image>().sprite;
                    unlockItem = "LAZER WALL";
                }
            }
            //50
            if (round >= autogun_Unlock)
            {
                Destroy(GameObject.Find("Unlock_AutoGun"));
                if (!PlayerPrefs.HasKey("Unlock_AutoGun"))
                {
                    PlayerPrefs.SetString("Unlock_AutoGun", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = autoGun_Btn.GetComponent<Image>().sprite;
                    unlockItem = "AUTO GUN";
                }
            }
            //80
            if (round >= roadBlock_Unlock)
            {
                Destroy(GameObject.Find("Unlock_RoadBlock"));
                if (!PlayerPrefs.HasKey("Unlock_RoadBlock"))
                {
                    PlayerPrefs.SetString("Unlock_RoadBlock", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = roadBlock_Btn.GetComponent<Image>().sprite;
                    unlockItem = "ROAD BLOCK";
                }
            }
            //100
            if (round >= bait_Unlock)
            {
                Destroy(GameObject.Find("Unlock_Bait"));
                if (!PlayerPrefs.HasKey("Unlock_Bait"))
                {
                    PlayerPrefs.SetString("Unlock_Bait", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = bait_Btn.GetComponent<Image>().sprite;
                    unlockItem = "BAIT";
                }
            }
            //150
            if (round >= miniWall_Unlock)
            {
                Destroy(GameObject.Find("Unlock_MiniWall"));
                if (!PlayerPrefs.HasKey("Unlock_MiniWall"))
                {
                    PlayerPrefs.SetString("Unlock_MiniWall", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = miniWall_Btn.GetComponent<Image>().sprite;
                    unlockItem = "MINI WALL";
                }
            }
            //200
            if (round >= turret_Unlock)
            {
                Destroy(GameObject.Find("Unlock_Turret"));
                if (!PlayerPrefs.HasKey("Unlock_Turret"))
                {
                    PlayerPrefs.SetString("Unlock_Turret", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = turret_Btn.GetComponent<Image>().sprite;
                    unlockItem = "TURRET";
                }
            }
            //300
            if (round >= blaster_Unlock)
            {
                Destroy(GameObject.Find("Unlock_Blaster"));
                if (!PlayerPrefs.HasKey("Unlock_Blaster"))
                {
                    PlayerPrefs.SetString("Unlock_Blaster", string.Empty);
                    GameObject.Find("UnlockedItem_Img").GetComponent<Image>().sprite = blaster_Btn.GetComponent<Image>().sprite;
                    unlockItem = "BLASTER";
                }
            }

            // The banner and the sound play once for the whole batch, not once per newly unlocked
            // item.
            if(unlockItem != string.Empty)
            {
                GameObject.Find("UnlockedFrame").GetComponent<Unlocked_Scr>().UnlockedFrame_Show(unlockItem);
                GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("GameState");
            }
        }
    }

    /// <summary>
    /// Sets up the five weapon slots. The sniper goes straight into the arms and the held-weapon
    /// display. The other four weapon objects are found by name, parented onto ItemPlace_1 to
    /// ItemPlace_4 and snapped to those anchors. Every slot also gets its button sprite and an
    /// Ammo_Add call with false.
    /// </summary>
    void PlaceWeapons()
    {
        //SET PLAYER WEAP
        //WEAPONS SWITCH - 0 - SNIPER
        string weapSwitchName = "SniperWeap";
        anim_Scr.ChangeArms(weapSwitchName, weapSwitchName);
        anim_Scr.Show_WeaponBtn_Sprite(GameObject.Find("HoldWeap_Image"), weapSwitchName);
        GetComponent<AmmoManager_Scr>().Ammo_Add(weapSwitchName, false);
        anim_Scr.Show_HoldWeaponName(weapSwitchName);

        //WEAPONS SWITCH - 1 - ASSAULT
        weapSwitchName = "AssaultWeap";
        GameObject weapObj1 = GameObject.Find(weapSwitchName);
        // Parenting first keeps the weapon attached to the anchor afterwards, and
        // SetPositionAndRotation then puts it exactly on the anchor's world pose.
        weapObj1.transform.parent = GameObject.Find("ItemPlace_1").transform;
        weapObj1.transform.SetPositionAndRotation(GameObject.Find("ItemPlace_1").transform.position, GameObject.Find("ItemPlace_1").transform.rotation);
        anim_Scr.Show_WeaponBtn_Sprite(GameObject.Find("WSwitch1"), weapSwitchName);
        GetComponent<AmmoManager_Scr>().Ammo_Add(weapSwitchName, false);

        //WEAPONS SWITCH - 2 - ROCKET LAUNCHER
        weapSwitchName = "RocketWeap";
        GameObject weapObj2 = GameObject.Find(weapSwitchName);
        weapObj2.transform.parent = GameObject.Find("ItemPlace_2").transform;
        weapObj2.transform.SetPositionAndRotation(GameObject.Find("ItemPlace_2").transform.position, GameObject.Find("ItemPlace_2").transform.rotation);
        anim_Scr.Show_WeaponBtn_Sprite(GameObject.Find("WSwitch2"), weapSwitchName);
        GetComponent<AmmoManager_Scr>().Ammo_Add(weapSwitchName, false);

        //WEAPONS SWITCH - 3 - BIGBOY LAUNCHER
        weapSwitchName = "BigboyWeap";
        GameObject weapObj3 = GameObject.Find(weapSwitchName);
        weapObj3.transform.parent = GameObject.Find("ItemPlace_3").transform;
        weapObj3.transform.SetPositionAndRotation(GameObject.Find("ItemPlace_3").transform.position, GameObject.Find("ItemPlace_3").transform.rotation);
        anim_Scr.Show_WeaponBtn_Sprite(GameObject.Find("WSwitch3"), weapSwitchName);
        GetComponent<AmmoManager_Scr>().Ammo_Add(weapSwitchName, false);
        //HIDE BIG BOY TARGET
        GameObject.Find("BBTarg").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("BBTarg").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("BBTClone").GetComponent<SpriteRenderer>().enabled = false;

        //WEAPONS SWITCH - 4 - HAND GUN
        weapSwitchName = "HGWeap";
        GameObject weapObj4 = GameObject.Find(weapSwitchName);
        weapObj4.GetComponent<BoxCollider>().enabled = false;
        weapObj4.transform.parent = GameObject.Find("ItemPlace_4").transform;
        weapObj4.transform.SetPositionAndRotation(GameObject.Find("ItemPlace_4").transform.position, GameObject.Find("ItemPlace_4").transform.rotation);
        anim_Scr.Show_WeaponBtn_Sprite(GameObject.Find("WSwitch4"), weapSwitchName);
        GetComponent<AmmoManager_Scr>().Ammo_Add(weapSwitchName, false);
    }

    /// <summary>
    /// Writes each price into child 0 of its button, then fills the count label in child 1 through
    /// ItemLimit_Show. It runs after the costs and maxima are set in Start, since it prints them
    /// directly.
    /// </summary>
    void Get_ItemCost()
    {
        //Mine
        mine_Btn.transform.GetChild(0).GetComponent<Text>().text = mineCost.ToString();
        ItemLimit_Show("Mine");
        //StickyMine
        stickyMine_Btn.transform.GetChild(0).GetComponent<Text>().text = stickymineCost.ToString();
        ItemLimit_Show("StickyMine");
        //Trip Wire
        tripWire_Btn.transform.GetChild(0).GetComponent<Text>().text = tripwireCost.ToString();
        ItemLimit_Show("TripWire");
        //BladeMine
        bladeMine_Btn.transform.GetChild(0).GetComponent<Text>().text = bladeMineCost.ToString();
        ItemLimit_Show("BladeMine");
        //Gas
        gas_Btn.transform.GetChild(0).GetComponent<Text>().text = gasCost.ToString();
        ItemLimit_Show("Gas");
        //AutGun
        autoGun_Btn.transform.GetChild(0).GetComponent<Text>().text = autogunCost.ToString();
        ItemLimit_Show("AutoGun");
        //MiniWall
        miniWall_Btn.transform.GetChild(0).GetComponent<Text>().text = miniWallCost.ToString();
        ItemLimit_Show("MiniWall");
        //Dynamite
        dynamite_Btn.transform.GetChild(0).GetComponent<Text>().text = dynamiteCost.ToString();
        ItemLimit_Show("Dynamite");
        //RoadBlock
        roadBlock_Btn.transform.GetChild(0).GetComponent<Text>().text = roadBlockCost.ToString();
        ItemLimit_Show("RoadBlock");
        //SpikeFloor
        spikeFloor_Btn.transform.GetChild(0).GetComponent<Text>().text = spikeFloorCost.ToString();
        ItemLimit_Show("SpikeFloor");
        //Turret
        turret_Btn.transform.GetChild(0).GetComponent<Text>().text = turretCost.ToString();
        ItemLimit_Show("Turret");
        //LazerWall
        lazerWall_Btn.transform.GetChild(0).GetComponent<Text>().text = lazerWallCost.ToString();
        ItemLimit_Show("LazerWall");
        //Blaster
        blaster_Btn.transform.GetChild(0).GetComponent<Text>().text = blasterCost.ToString();
        ItemLimit_Show("Blaster");
        //Bait
        bait_Btn.transform.GetChild(0).GetComponent<Text>().text = baitCost.ToString();
        ItemLimit_Show("Bait");
    }

    /// <summary>
    /// Counts live objects with the item's tag and prints count/max on child 1; three placed mines,
    /// for example, read "3/10". A name outside the switch does nothing. Objects waiting for
    /// Destroy still carry their tag and are still counted, which is why the removal paths untag
    /// before destroying.
    /// </summary>
    void ItemLimit_Show(string _item)
    {
        switch (_item)
        {
            //MINE
            case "Mine":
                mine_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Mine").Length.ToString() + "/" + mineMax.ToString();
                break;
            //STICKY MINE
            case "StickyMine":
                stickyMine_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("StickyMine").Length.ToString() + "/" + stickymineMax.ToString();
                break;
            //TRIP WIRE
            case "TripWire":
                tripWire_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("TripWire").Length.ToString() + "/" + tripwireMax.ToString();
                break;
            //BLADE MINE
            case "BladeMine":
                bladeMine_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("BladeMine").Length.ToString() + "/" + bladeMineMax.ToString();
                break;
            //GAS
            case "Gas":
                gas_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Gas").Length.ToString() + "/" + gasMax.ToString();
                break;
            //AUTO GUN
            case "AutoGun":
                autoGun_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("AutoGun").Length.ToString() + "/" + autogunMax.ToString();
                break;
            //MINI WALL
            case "MiniWall":
                miniWall_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("MiniWall").Length.ToString() + "/" + miniWallMax.ToString();
                break;
            //DYNAMITE
            case "Dynamite":
                dynamite_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Dynamite").Length.ToString() + "/" + dynamiteMax.ToString();
                break;
            //ROAD BLOCK
            case "RoadBlock":
                roadBlock_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("RoadBlock").Length.ToString() + "/" + roadBlockMax.ToString();
                break;
            //SPIKE FLOOR
            case "SpikeFloor":
                spikeFloor_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("SpikeFloor").Length.ToString() + "/" + spikeFloorMax.ToString();
                break;
            //TURRET
            case "Turret":
                turret_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Turret").Length.ToString() + "/" + turretMax.ToString();
                break;
            //LAZER WALL
            case "LazerWall":
                lazerWall_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("LazerWall").Length.ToString() + "/" + lazerWallMax.ToString();
                break;
            //BLASTER
            case "Blaster":
                blaster_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Blaster").Length.ToString() + "/" + blasterMax.ToString();
                break;
            //BAIT
            case "Bait":
                bait_Btn.transform.GetChild(1).GetComponent<Text>().text = GameObject.FindGameObjectsWithTag("Bait").Length.ToString() + "/" + baitMax.ToString();
                break;
        }
    }

    /// <summary>
    /// Recomputes the cost of the saved layout from the saved counts and the current prices. If
    /// that cost plus the tokens left does not equal the day's budget, or if the tokens left are
    /// below zero, it clears the whole layout.
    /// </summary>
    void CheckForHacks()
    {  
        //Store Current PP
        int currentPP = powerAmnt;

        //Track Saveload
        int totalSaveLoad = 0;

        //MINES
        if(PlayerPrefs.HasKey("ma"))
        {
            int amount = PlayerPrefs.GetInt("ma");
            // Adds the price once per saved item, so a saved count of 3 mines adds 3 × 2 = 6. A
            // type with no count key adds nothing.
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += mineCost;
            }
        }

        //STICKYMINE
        if (PlayerPrefs.HasKey("smia"))
        {
            int amount = PlayerPrefs.GetInt("smia");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += stickymineCost;
            }
        }

        //TRIPWIRE
        if (PlayerPrefs.HasKey("trwa"))
        {
            int amount = PlayerPrefs.GetInt("trwa");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += tripwireCost;
            }
        }

        //AUTO GUN
        if (PlayerPrefs.HasKey("aga"))
        {
            int amount = PlayerPrefs.GetInt("aga");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += autogunCost;
            }
        }

        //GAS
        if (PlayerPrefs.HasKey("gaa"))
        {
            int amount = PlayerPrefs.GetInt("gaa");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += gasCost;
            }
        }

        //MINI WALL
        if (PlayerPrefs.HasKey("mwa"))
        {
            int amount = PlayerPrefs.GetInt("mwa");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += miniWallCost;
            }
        }

        //DYNAMITE
        if (PlayerPrefs.HasKey("dtea"))
        {
            int amount = PlayerPrefs.GetInt("dtea");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += dynamiteCost;
            }
        }

        //BLADE MINE
        if (PlayerPrefs.HasKey("bma"))
        {
            int amount = PlayerPrefs.GetInt("bma");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += bladeMineCost;
            }
        }

        //ROAD BLOCK
        if (PlayerPrefs.HasKey("rblk"))
        {
            int amount = PlayerPrefs.GetInt("rblk");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += roadBlockCost;
            }
        }

        //SPIKE FLOOR
        if (PlayerPrefs.HasKey("sflr"))
        {
            int amount = PlayerPrefs.GetInt("sflr");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += spikeFloorCost;
            }
        }

        //TURRET
        if (PlayerPrefs.HasKey("tret"))
        {
            int amount = PlayerPrefs.GetInt("tret");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += turretCost;
            }
        }

        //LAZER WALL
        if (PlayerPrefs.HasKey("lall"))
        {
            int amount = PlayerPrefs.GetInt("lall");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += lazerWallCost;
            }
        }

        //BLASTER
        if (PlayerPrefs.HasKey("bltall"))
        {
            int amount = PlayerPrefs.GetInt("bltall");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += blasterCost;
            }
        }

        //BAIT
        if (PlayerPrefs.HasKey("_bit"))
        {
            int amount = PlayerPrefs.GetInt("_bit");
            for (int i = 0; i < amount; i++)
            {
                totalSaveLoad += baitCost;
            }
        }

        // Matches only when the save's counts and the current costs agree with what Load_SetUp
        // charged. A save that costs more than the day's budget (tokens below zero) is a mismatch.
        int power = totalSaveLoad + currentPP;

        // Worked example: day 4 gives a budget of 8. A save of 3 mines and 1 gas costs 3 × 2 + 4 =
        // 10, so Load_SetUp leaves powerAmnt at -2. The sum is 8, but currentPP is below zero, so
        // the layout is cleared. On day 10 the same save leaves 10 of 20 tokens and is kept.
        if(power != power_Total || currentPP < 0)
        {
            // Clear_SetUp destroys every placed item, deletes the saved keys and restores the full
            // budget, so a rejected save is removed from storage as well as from the scene.
            Clear_SetUp();
        }
    }

    /// <summary>
    /// Refreshes the token label and all fourteen count labels. Every path that changes powerAmnt
    /// or adds or removes items ends by calling it.
    /// </summary>
    void ShowPower()
    {
        if(GameObject.Find("Power_Txt") != null)
        {
            GameObject.Find("Power_Txt").GetComponent<Text>().text = powerAmnt.ToString();
        }
       
        // The label reads "MAX" instead of 0 when the budget is at its cap and every token is
        // spent. Day 120 gives 240, clamped to 200, and spending all 200 shows MAX. On day 50,
        // with a budget of 100, spending everything shows 0.
        if(power_Total >= power_Limit && powerAmnt == 0)
        {
            GameObject.Find("Power_Txt").GetComponent<Text>().text = "MAX";
        }

        ItemLimit_Show("Mine");
        ItemLimit_Show("StickyMine");
        ItemLimit_Show("TripWire");
        ItemLimit_Show("BladeMine");
        ItemLimit_Show("Gas");
        ItemLimit_Show("AutoGun");
        ItemLimit_Show("MiniWall");
        ItemLimit_Show("Dynamite");
        ItemLimit_Show("RoadBlock");
        ItemLimit_Show("SpikeFloor");
        ItemLimit_Show("Turret");
        ItemLimit_Show("LazerWall");
        ItemLimit_Show("Blaster");
        ItemLimit_Show("Bait");
    }

    /// <summary>
    /// Spends one grenade: clones the scene object Item_Grenade, throws it forward from the player
    /// and starts its countdown. At zero grenades it only shows a message, and nothing is spawned.
    /// </summary>
    public void Grenade_Throw()
    {
        if(plyGrenade > 0)
        {
            //Instantiate a grenade
            GameObject grenadeClone = Instantiate(GameObject.Find("Item_Grenade"));
            grenadeClone.transform.position = player.transform.position;
            // The 1.5-unit lift uses the clone's up axis before its rotation is replaced by the
            // player's, so the lift follows the template's orientation.
            grenadeClone.transform.position += grenadeClone.transform.up * 1.5f;
            grenadeClone.transform.rotation = player.transform.rotation;
            grenadeClone.name = "Grenade";
            grenadeClone.GetComponent<Rigidbody>().useGravity = true;

            // Applied once with AddForce's default force mode, so the throw speed depends on the
            // grenade Rigidbody's mass.
            float throwStrength = 500;
            grenadeClone.GetComponent<Rigidbody>().AddForce(player.transform.forward * throwStrength);
            grenadeClone.GetComponent<Grenade_Scr>().Start_CountDown();


            plyGrenade -= 1;
            playerManager.Status_Show("Show_Grenade");

            audioEffects_Scr.PlayEffect("ChangeWeap");
        }
        else
        {
            GameObject.Find("Info_Txt").GetComponent<Info_Scr>().ShowInfo("Out of Grenades");
        }
    }

    /// <summary>
    /// Detonates element 0 of the Dynamite tag search: it spawns six effects at that spot, destroys
    /// the charge and moves the blast ring to element 1. With three charges, one goes off, the next
    /// shows its ring and the button stays. With one charge, the button hides. No tokens are
    /// refunded.
    /// </summary>
    public void Detonator_Pressed()
    {
        GameObject[] _dynamiteObj = GameObject.FindGameObjectsWithTag("Dynamite");

        Effects_Scr effects_Scr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        effects_Scr.Create_Effect("BR_B", _dynamiteObj[0].transform.position);
        effects_Scr.Create_Effect("FD_1", _dynamiteObj[0].transform.position);
        effects_Scr.Create_Effect("S2", _dynamiteObj[0].transform.position);
        effects_Scr.Create_Effect("HLO_1", _dynamiteObj[0].transform.position);
        effects_Scr.Create_Effect("GD_1", _dynamiteObj[0].transform.position);
        effects_Scr.Create_Effect("DBlast_1", _dynamiteObj[0].transform.position);

        Destroy(_dynamiteObj[0].gameObject);
        //Show blast ring of next dynamite.
        if (_dynamiteObj.Length > 1)
        {
            _dynamiteObj[1].transform.Find("DynaRing").GetComponent<MeshRenderer>().enabled = true;
        }

        // Length was taken before the Destroy, so a value of 1 means the last charge has just gone
        // off.
        if (_dynamiteObj.Length == 1)
        {
            detonBtn.SetActive(false);
        }

        Array.Clear(_dynamiteObj, 0, _dynamiteObj.Length);

        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
    }

    /// <summary>
    /// Uses the name of the UI object just clicked as the weapon key for Anim_Scr.SwitchWeaps on
    /// LevelManager, so each slot button's GameObject name is its identifier. If no UI object is
    /// selected, nothing happens.
    /// </summary>
    public void WeaponSwitch()
    {
        if(EventSystem.current.currentSelectedGameObject != null)
        {
            string weapBtn = EventSystem.current.currentSelectedGameObject.name;
            GameObject.Find("LevelManager").GetComponent<Anim_Scr>().SwitchWeaps(weapBtn);
            audioEffects_Scr.PlayEffect("CameraRotate");
        }
    }

    /// <summary>
    /// Only "AutoGun" is handled, and any other name does nothing. It calls Reset_Target on every
    /// live auto gun. It runs whenever a mini wall, road block or blaster is placed through
    /// CreateItem or refunded through Return_Power.
    /// </summary>
    public void ResetAll_RayItems(string _item)
    {
        // The FindWithTag check skips the array search and loop when there are no auto guns.
        if (_item == "AutoGun" && GameObject.FindWithTag("AutoGun") != null)
        {
            GameObject[] agArray = GameObject.FindGameObjectsWithTag("AutoGun");
            int agLen = agArray.Length;
            for (int i = 0; i < agLen; i++)
            {
                agArray[i].GetComponent<AutoGun_Scr>().Reset_Target();
            }
        }
    }

    /// <summary>
    /// Handler for the item buttons; the clicked button's name picks the branch. In each branch, a
    /// lock overlay child means the item is locked, and the unlock day is shown. Otherwise the item
    /// is created at Item_C_Pos with the player's rotation if the tokens cover its cost and its tag
    /// count is below the cap. Only a successful placement moves the selection frame.
    /// </summary>
    public void Items_Place()
    {
        string itemsBtn = string.Empty;

        //get button name
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            itemsBtn = EventSystem.current.currentSelectedGameObject.name;
        }
        else
        {
            return;
        }

        // Any press of an item button returns the mode to Place, even when nothing ends up placed.
        placeRemove_State = "Place";
        GameObject.Find("PlaceRemoveSelect").transform.position = GameObject.Find("Place_Btn").transform.position;

        string unlockText = "Unlock: Round ";

        //MINE
        if (itemsBtn == "MineBtn")
        {
            if(mine_Btn.transform.Find("Unlock_Mine") == null)
            {
                // Failures are checked in a set order, tokens before the cap. With 1 token and 10
                // mines placed, the no-tokens marker shows. With 3 tokens and 10 mines, the limit
                // message shows instead.
                if (powerAmnt >= mineCost && GameObject.FindGameObjectsWithTag("Mine").Length < mineMax)
                {
                    // CreateItem charges the cost. ShowPower runs after it so the token label and
                    // the count show the new totals.
                    CreateItem("Mine", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < mineCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Mine").Length >= mineMax)
                {
                    info_Scr.ShowInfo("MINE: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + mine_Unlock.ToString());
                return;
            }
        }
        //STICKY MINE
        else if (itemsBtn == "StickyMineBtn")
        {
            // This and the branches below repeat the mine pattern, each with its own tag, cost,
            // cap and unlock day.
            if (stickyMine_Btn.transform.Find("Unlock_StickyMine") == null)
            {
                if (powerAmnt >= stickymineCost && GameObject.FindGameObjectsWithTag("StickyMine").Length < stickymineMax)
                {
                    CreateItem("StickyMine", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < stickymineCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("StickyMine").Length >= stickymineMax)
                {
                    info_Scr.ShowInfo("STICKYMINE: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + stickymine_Unlock.ToString());
                return;
            }
        }
        //TRIP WIRE
        else if (itemsBtn == "TripWireBtn")
        {
            if (tripWire_Btn.transform.Find("Unlock_TripWire") == null)
            {
                if (powerAmnt >= tripwireCost && GameObject.FindGameObjectsWithTag("TripWire").Length < tripwireMax)
                {
                    CreateItem("TripWire", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < tripwireCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("TripWire").Length >= tripwireMax)
                {
                    info_Scr.ShowInfo("TRIPWIRE: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + tripwire_Unlock.ToString());
                return;
            }
        }
        //BLADEMINE
        else if (itemsBtn == "BladeMineBtn")
        {
            if (bladeMine_Btn.transform.Find("Unlock_BladeMine") == null)
            {
                if (powerAmnt >= bladeMineCost && GameObject.FindGameObjectsWithTag("BladeMine").Length < bladeMineMax)
                {
                    CreateItem("BladeMine", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < bladeMineCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("BladeMine").Length >= bladeMineMax)
                {
                    info_Scr.ShowInfo("BLADEMINE: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + bladeMine_Unlock.ToString());
                return;
            }
        }
        //GAS
        else if (itemsBtn == "GasBtn")
        {
            if (gas_Btn.transform.Find("Unlock_Gas") == null)
            {
                if (powerAmnt >= gasCost && GameObject.FindGameObjectsWithTag("Gas").Length < gasMax)
                {
                    CreateItem("Gas", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < gasCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Gas").Length >= gasMax)
                {
                    info_Scr.ShowInfo("GAS: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + gas_Unlock.ToString());
                return;
            }
        }
        //AUTO GUN
        else if (itemsBtn == "AutoGunBtn")
        {
            if (autoGun_Btn.transform.Find("Unlock_AutoGun") == null)
            {
                if (powerAmnt >= autogunCost && GameObject.FindGameObjectsWithTag("AutoGun").Length < autogunMax)
                {
                    CreateItem("AutoGun", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < autogunCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("AutoGun").Length >= autogunMax)
                {
                    info_Scr.ShowInfo("AUTOGUN: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + autogun_Unlock.ToString());
                return;
            }
        }
        //MINI WALL
        else if (itemsBtn == "MiniWallBtn")
        {
            if (miniWall_Btn.transform.Find("Unlock_MiniWall") == null)
            {
                if (powerAmnt >= miniWallCost && GameObject.FindGameObjectsWithTag("MiniWall").Length < miniWallMax)
                {
                    CreateItem("MiniWall", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    // Only the mini wall branch also stops the player's Rigidbody when it places
                    // an item.
                    player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < miniWallCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("MiniWall").Length >= miniWallMax)
                {
                    info_Scr.ShowInfo("MINIWALL: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + miniWall_Unlock.ToString());
                return;
            }
        }
        //DYNAMITE
        else if (itemsBtn == "DynamiteBtn")
        {
            if (dynamite_Btn.transform.Find("Unlock_Dynamite") == null)
            {
                if (powerAmnt >= dynamiteCost && GameObject.FindGameObjectsWithTag("Dynamite").Length < dynamiteMax)
                {
                    CreateItem("Dynamite", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < dynamiteCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Dynamite").Length >= dynamiteMax)
                {
                    info_Scr.ShowInfo("DYNAMITE: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + dynamite_Unlock.ToString());
                return;
            }
        }
        //ROAD BLOCK
        else if (itemsBtn == "RoadBlockBtn")
        {
            if (roadBlock_Btn.transform.Find("Unlock_RoadBlock") == null)
            {
                if (powerAmnt >= roadBlockCost && GameObject.FindGameObjectsWithTag("RoadBlock").Length < roadBlockMax)
                {
                    CreateItem("RoadBlock", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < roadBlockCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("RoadBlock").Length >= roadBlockMax)
                {
                    info_Scr.ShowInfo("ROADBLOCK: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + roadBlock_Unlock.ToString());
                return;
            }
        }
        //SPIKE FLOOR
        else if (itemsBtn == "SpikeFloorBtn")
        {
            if (spikeFloor_Btn.transform.Find("Unlock_SpikeFloor") == null)
            {
                if (powerAmnt >= spikeFloorCost && GameObject.FindGameObjectsWithTag("SpikeFloor").Length < spikeFloorMax)
                {
                    CreateItem("SpikeFloor", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < spikeFloorCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("SpikeFloor").Length >= spikeFloorMax)
                {
                    info_Scr.ShowInfo("SPIKEFLOOR: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + spikeFloor_Unlock.ToString());
                return;
            }
        }
        //TURRET
        else if (itemsBtn == "TurretBtn")
        {
            if (turret_Btn.transform.Find("Unlock_Turret") == null)
            {
                if (powerAmnt >= turretCost && GameObject.FindGameObjectsWithTag("Turret").Length < turretMax)
                {
                    CreateItem("Turret", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < turretCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Turret").Length >= turretMax)
                {
                    info_Scr.ShowInfo("TURRET: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + turret_Unlock.ToString());
                return;
            }
        }
        //LAZER WALL
        else if (itemsBtn == "LazerWallBtn")
        {
            if (lazerWall_Btn.transform.Find("Unlock_LazerWall") == null)
            {
                if (powerAmnt >= lazerWallCost && GameObject.FindGameObjectsWithTag("LazerWall").Length < lazerWallMax)
                {
                    CreateItem("LazerWall", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < lazerWallCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("LazerWall").Length >= lazerWallMax)
                {
                    info_Scr.ShowInfo("LAZERWALL: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + lazerWall_Unlock.ToString());
                return;
            }
        }
        //BLASTER
        else if (itemsBtn == "BlasterBtn")
        {
            if (blaster_Btn.transform.Find("Unlock_Blaster") == null)
            {
                if (powerAmnt >= blasterCost && GameObject.FindGameObjectsWithTag("Blaster").Length < blasterMax)
                {
                    CreateItem("Blaster", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < blasterCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Blaster").Length >= blasterMax)
                {
                    info_Scr.ShowInfo("BLASTER: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + blaster_Unlock.ToString());
                return;
            }
        }
        //BAIT
        else if (itemsBtn == "BaitBtn")
        {
            if (bait_Btn.transform.Find("Unlock_Bait") == null)
            {
                if (powerAmnt >= baitCost && GameObject.FindGameObjectsWithTag("Bait").Length < baitMax)
                {
                    CreateItem("Bait", GameObject.Find("Item_C_Pos").transform.position, player.transform.rotation);
                    audioEffects_Scr.PlayEffect("ChangeWeap");
                    Show_PowerUsed();
                    Show_SelectIcon(GameObject.Find(itemsBtn).transform);
                    ShowPower();
                }
                else if (powerAmnt < baitCost)
                {
                    Show_NoMorePower();
                }
                else if (GameObject.FindGameObjectsWithTag("Bait").Length >= baitMax)
                {
                    info_Scr.ShowInfo("BAIT: Limit exceeded");
                }
            }
            else
            {
                info_Scr.ShowInfo(unlockText + bait_Unlock.ToString());
                return;
            }
        }
    }

    /// <summary>
    /// Moves the single InvSelect frame onto the given button and parents it there, keeping its
    /// world position. It records the button as selectedItem and writes the item's type name into
    /// ItemDesc_Txt. A button name outside the switch leaves the description text unchanged.
    /// </summary>
    void Show_SelectIcon(Transform _btn)
    {
        GameObject selectFrame = GameObject.Find("InvSelect");
        selectFrame.transform.position = _btn.position;
        selectFrame.transform.SetParent(_btn.transform, true);
        selectedItem = _btn.gameObject;

        Text itemDesc_Txt = GameObject.Find("ItemDesc_Txt").GetComponent<Text>();
        switch (_btn.name)
        {
            case "MineBtn":
                itemDesc_Txt.text = "Mine";
                break;
            case "StickyMineBtn":
                itemDesc_Txt.text = "StickyMine";
                break;
            case "TripWireBtn":
                itemDesc_Txt.text = "TripWire";
                break;
            case "BladeMineBtn":
                itemDesc_Txt.text = "BladeMine";
                break;
            case "GasBtn":
                itemDesc_Txt.text = "Gas";
                break;
            case "AutoGunBtn":
                itemDesc_Txt.text = "AutoGun";
                break;
            case "MiniWallBtn":
                itemDesc_Txt.text = "MiniWall";
                break;
            case "DynamiteBtn":
                itemDesc_Txt.text = "Dynamite";
                break;
            case "RoadBlockBtn":
                itemDesc_Txt.text = "RoadBlock";
                break;
            case "SpikeFloorBtn":
                itemDesc_Txt.text = "SpikeFloor";
                break;
            case "TurretBtn":
                itemDesc_Txt.text = "Turret";
                break;
            case "LazerWallBtn":
                itemDesc_Txt.text = "LazerWall";
                break;
            case "BlasterBtn":
                itemDesc_Txt.text = "Blaster";
                break;
            case "BaitBtn":
                itemDesc_Txt.text = "Bait";
                break;
        }
    }
    /// <summary>
    /// Spawns one item of the named type from Resources/1_INV ITEMS and deducts its cost from
    /// powerAmnt with no budget or cap check; callers do the checking. Items_Place checks before
    /// calling and Load_SetUp does not, so a restored layout can push tokens below zero for
    /// CheckForHacks to catch. Most types are parented under RigidObj, but MiniWall and Blaster
    /// stay at the root.
    /// </summary>
    void CreateItem(string _item, Vector3 _pos, Quaternion _rot)
    {
        if (GameObject.Find("Power_Txt").GetComponent<Text>().text != "200")
        {
            GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1", _pos);
        }

        if (_item == "Mine")
        {
            powerAmnt -= mineCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Mine")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "mClone";
            // The caps, count labels, saves, clearing and dynamite logic all search by this tag,
            // so each branch must set it.
            instantiatedPrefab.tag = "Mine";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "StickyMine")
        {
            powerAmnt -= stickymineCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_StickyMine")) as GameObject;
            instantiatedPrefab.transform.Find("MLight").GetComponent<Behaviour>().enabled = false;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "smClone";
            instantiatedPrefab.tag = "StickyMine";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "TripWire")
        {
            powerAmnt -= tripwireCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_TripWire")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "twClone";
            instantiatedPrefab.tag = "TripWire";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "AutoGun")
        {
            powerAmnt -= autogunCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_AutoGun")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "Autogun_1";
            instantiatedPrefab.tag = "AutoGun";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;

            // SetUp_Target is called after the auto gun has been positioned, tagged and parented.
            instantiatedPrefab.GetComponent<AutoGun_Scr>().SetUp_Target();
        }
        else if (_item == "Gas")
        {
            powerAmnt -= gasCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Gas")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "gasClone";
            instantiatedPrefab.tag = "Gas";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "MiniWall")
        {
            powerAmnt -= miniWallCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_MiniWall")) as GameObject;
            instantiatedPrefab.transform.parent = null;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "MiniWall" + GameObject.FindGameObjectsWithTag("MiniWall").Length.ToString();
            instantiatedPrefab.tag = "MiniWall";

            ResetAll_RayItems("AutoGun");
        }
        else if (_item == "Dynamite")
        {
            powerAmnt -= dynamiteCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Dynamite")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "dynaClone";
            instantiatedPrefab.tag = "Dynamite";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;

            //Check all Dynamites in Placement, Hide Rings on all but the first placed.
            GameObject[] getDynArray = GameObject.FindGameObjectsWithTag("Dynamite");

            // Only a charge that comes back as element 0 of the tag search shows its ring.
            // Detonator_Pressed also acts on element 0, so the visible ring marks the charge it
            // works on.
            if (instantiatedPrefab == getDynArray[0])
            {
                instantiatedPrefab.transform.Find("DynaRing").GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                instantiatedPrefab.transform.Find("DynaRing").GetComponent<MeshRenderer>().enabled = false;
            }

            Array.Clear(getDynArray, 0, getDynArray.Length);

            //Show Detonator
            if (!detonBtn.activeSelf)
            {
                detonBtn.SetActive(true);
            }
        }
        else if (_item == "BladeMine")
        {
            powerAmnt -= bladeMineCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_BladeMine")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "BladeMine";
            instantiatedPrefab.tag = "BladeMine";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "RoadBlock")
        {
            powerAmnt -= roadBlockCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_RoadBlock")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "RoadBlock";
            instantiatedPrefab.tag = "RoadBlock";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;

            ResetAll_RayItems("AutoGun");
        }
        else if (_item == "SpikeFloor")
        {
            powerAmnt -= spikeFloorCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_SpikeFloor")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "SpikeFloor";
            instantiatedPrefab.tag = "SpikeFloor";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "Turret")
        {
            powerAmnt -= turretCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Turret")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "Turret";
            instantiatedPrefab.tag = "Turret";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;

            instantiatedPrefab.transform.GetComponent<Turret_Scr>().StartTurret();
        }
        else if (_item == "LazerWall")
        {
            powerAmnt -= lazerWallCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_LazerWall")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "LazerWall";
            instantiatedPrefab.tag = "LazerWall";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
        else if (_item == "Blaster")
        {
            powerAmnt -= blasterCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Blaster")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "Blaster";
            instantiatedPrefab.tag = "Blaster";

            // SetupBlaster runs before ResetAll_RayItems, so the auto guns retarget with the new
            // blaster already set up.
            instantiatedPrefab.GetComponent<Blaster_Scr>().SetupBlaster();

            ResetAll_RayItems("AutoGun");
        }
        else if (_item == "Bait")
        {
            powerAmnt -= baitCost;
            GameObject instantiatedPrefab = Instantiate(Resources.Load("1_INV ITEMS/Item_Bait")) as GameObject;
            instantiatedPrefab.transform.position = _pos;
            instantiatedPrefab.transform.rotation = _rot;
            instantiatedPrefab.name = "Bait" + GameObject.FindGameObjectsWithTag("Bait").Length.ToString();
            instantiatedPrefab.tag = "Bait";
            instantiatedPrefab.transform.parent = GameObject.Find("RigidObj").transform;
        }
    }

    void Show_NoMorePower()
    {
        // Hides any marker already showing before showing it again, and stops its pending hide so
        // it cannot cut the new marker short.
        CancelInvoke("Reset_OutOfPower");
        Reset_OutOfPower();

        info_Scr.ShowInfo("NOT ENOUGH TOKENS");
        outOfPower.SetActive(true);
        // The delay is fifty frame-times divided by the time scale. At 0.02 s per frame and a time
        // scale of 1, that is 1 second.
        Invoke("Reset_OutOfPower", (50) * Time.deltaTime / Time.timeScale);
    }

    /// <summary>
    /// The null check covers an Invoke that fires after outOfPower has been destroyed.
    /// </summary>
    void Reset_OutOfPower()
    {
        if (outOfPower != null)
        {
            outOfPower.SetActive(false);
        }
    }

    void Show_PowerUsed()
    {
        // Cancelling the pending hide stops an earlier timer from cutting this flash short.
        CancelInvoke("Reset_PowerUsed");

        // Switching the marker off first makes the next SetActive(true) a real activation, even
        // when the marker is already showing.
        powerUsed.SetActive(false);
        powerUsed.SetActive(true);
        // Twenty frame-times, which is 0.4 s at 0.02 s per frame and a time scale of 1.
        Invoke("Reset_PowerUsed", (20) * Time.deltaTime / Time.timeScale);
    }

    void Reset_PowerUsed()
    {
        powerUsed.SetActive(false);
    }

    /// <summary>
    /// Opens the game guide and shows the page keyed by the selected button's name, such as
    /// "TurretBtn". It needs selectedItem to be set, which Start does through Show_SelectIcon.
    /// </summary>
    public void ShowItem_Description()
    {
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");
        GameObject.Find("CamMenu").GetComponent<CamMenu_Scr>().GameGuide();
        Guide_Scr desc_Guide = GameObject.Find("GuideFrame").GetComponent<Guide_Scr>();
        desc_Guide.ItemsDescription_ShowPage(selectedItem.name);
    }

    /// <summary>
    /// Toggles between Place and Remove, moving the PlaceRemoveSelect marker onto the matching
    /// button and showing a hint. Any other value of placeRemove_State only plays the sound.
    /// </summary>
    public void PlaceRemove()
    {
        audioEffects_Scr.PlayEffect("CameraRotate");

        if (placeRemove_State == "Place")
        {
            placeRemove_State = "Remove";
            GameObject.Find("PlaceRemoveSelect").transform.position = GameObject.Find("Remove_Btn").transform.position;
            info_Scr.ShowInfo("MOVE TOWARDS ITEM TO REMOVE IT)");

            //Player Reset
            player.GetComponent<BoxCollider>().enabled = false;
            player.GetComponent<BoxCollider>().enabled = true;
        }
        else if (placeRemove_State == "Remove")
        {
            placeRemove_State = "Place";
            GameObject.Find("PlaceRemoveSelect").transform.position = GameObject.Find("Place_Btn").transform.position;
            info_Scr.ShowInfo("PRESS ITEM BUTTON TO DROP IT");
        }
    }

    /// <summary>
    /// Deletes every saved layout key: the player position, then for each type the indexed position
    /// and rotation keys up to the stored count, and finally the count itself. The count has to be
    /// read before it is deleted, because it is the only record of how many indexed keys exist.
    /// </summary>
    void ClearPreviousSaves()
    {
        //PLAYER POSITION
        PlayerPrefs.DeleteKey("plp");

        //MINES
        if (PlayerPrefs.HasKey("ma"))
        {
            int amount = PlayerPrefs.GetInt("ma");
            for (int i = 0; i < amount; i++)
            {
                // Keys are built as prefix plus index. For example, a count of 2 mines removes
                // mp0, mr0, mp1 and mr1.
                PlayerPrefs.DeleteKey("mp" + i);
                PlayerPrefs.DeleteKey("mr" + i);
            }
            PlayerPrefs.DeleteKey("ma");
        }

        //STICKYMINE
        if (PlayerPrefs.HasKey("smia"))
        {
            int amount = PlayerPrefs.GetInt("smia");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("smp" + i);
                PlayerPrefs.DeleteKey("smr" + i);
            }
            PlayerPrefs.DeleteKey("smia");
        }

        //TRIPWIRE
        if (PlayerPrefs.HasKey("trwa"))
        {
            int amount = PlayerPrefs.GetInt("trwa");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("trp" + i);
                PlayerPrefs.DeleteKey("trr" + i);
            }
            PlayerPrefs.DeleteKey("trwa");
        }

        //AUTO GUN
        if (PlayerPrefs.HasKey("aga"))
        {
            int amount = PlayerPrefs.GetInt("aga");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("agap" + i);
                PlayerPrefs.DeleteKey("agar" + i);
            }
            PlayerPrefs.DeleteKey("aga");
        }

        //GAS
        if (PlayerPrefs.HasKey("gaa"))
        {
            int amount = PlayerPrefs.GetInt("gaa");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("gaap" + i);
                PlayerPrefs.DeleteKey("gaar" + i);
            }
            PlayerPrefs.DeleteKey("gaa");
        }

        //MINI WALL
        if (PlayerPrefs.HasKey("mwa"))
        {
            int amount = PlayerPrefs.GetInt("mwa");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("mwap" + i);
                PlayerPrefs.DeleteKey("mwar" + i);
            }
            PlayerPrefs.DeleteKey("mwa");
        }

        //DYNAMITE
        if (PlayerPrefs.HasKey("dtea"))
        {
            int amount = PlayerPrefs.GetInt("dtea");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("dtep" + i);
                PlayerPrefs.DeleteKey("dter" + i);
            }
            PlayerPrefs.DeleteKey("dtea");
        }

        //BLADE MINE
        if (PlayerPrefs.HasKey("bma"))
        {
            int amount = PlayerPrefs.GetInt("bma");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("bmp" + i);
                PlayerPrefs.DeleteKey("bmr" + i);
            }
            PlayerPrefs.DeleteKey("bma");
        }

        //ROAD BLOCK
        if (PlayerPrefs.HasKey("rblk"))
        {
            int amount = PlayerPrefs.GetInt("rblk");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("rblkp" + i);
                PlayerPrefs.DeleteKey("rblkr" + i);
            }
            PlayerPrefs.DeleteKey("rblk");
        }

        //SPIKE FLOOR
        if (PlayerPrefs.HasKey("sflr"))
        {
            int amount = PlayerPrefs.GetInt("sflr");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("sflrp" + i);
                PlayerPrefs.DeleteKey("sflrr" + i);
            }
            PlayerPrefs.DeleteKey("sflr");
        }

        //TURRET
        if (PlayerPrefs.HasKey("tret"))
        {
            int amount = PlayerPrefs.GetInt("tret");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("tretp" + i);
                PlayerPrefs.DeleteKey("tretr" + i);
            }
            PlayerPrefs.DeleteKey("tret");
        }

        //LAZER WALL
        if (PlayerPrefs.HasKey("lall"))
        {
            int amount = PlayerPrefs.GetInt("lall");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("lallp" + i);
                PlayerPrefs.DeleteKey("lallr" + i);
            }
            PlayerPrefs.DeleteKey("lall");
        }

        //BLASTER
        if (PlayerPrefs.HasKey("bltall"))
        {
            int amount = PlayerPrefs.GetInt("bltall");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("bltallp" + i);
                PlayerPrefs.DeleteKey("bltallr" + i);
            }
            PlayerPrefs.DeleteKey("bltall");
        }

        //BAIT
        if (PlayerPrefs.HasKey("_bit"))
        {
            int amount = PlayerPrefs.GetInt("_bit");
            for (int i = 0; i < amount; i++)
            {
                PlayerPrefs.DeleteKey("bitp" + i);
                PlayerPrefs.DeleteKey("bitr" + i);
            }
            PlayerPrefs.DeleteKey("_bit");
        }
    }

    /// <summary>
    /// Saves the current layout. It stores the player position and, for each type with at least one
    /// live object, a count plus an indexed position and rotation per object. It then writes
    /// everything to disk with PlayerPrefs.Save.
    /// </summary>
    public void Save_SetUp()
    {
        audioEffects_Scr.PlayEffect("CameraRotate");
        // Clearing first matters because a type with no objects now writes no count. Without this
        // step an old count would survive, and Load_SetUp would rebuild removed items. For
        // example, if 5 mines were saved before and none exist now, ma=5 would otherwise remain.
        ClearPreviousSaves();

        PlayerPrefsX.SetVector3("plp", player.transform.position);

        //MINES
        if (GameObject.FindWithTag("Mine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Mine");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("ma", objLen);

            for (int i = 0; i < objLen; i++)
            {
                // Index i follows the order of this tag search, and Load_SetUp reads the same
                // indexes back. Two mines, for example, give ma=2, mp0/mr0 and mp1/mr1.
                PlayerPrefsX.SetVector3("mp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("mr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //STICKY MINES
        if (GameObject.FindWithTag("StickyMine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("StickyMine");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("smia", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("smp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("smr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //TRIP WIRES
        if (GameObject.FindWithTag("TripWire") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("TripWire");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("trwa", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("trp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("trr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //AUTO GUNS
        if (GameObject.FindWithTag("AutoGun") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("AutoGun");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("aga", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("agap" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("agar" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //GAS
        if (GameObject.FindWithTag("Gas") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Gas");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("gaa", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("gaap" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("gaar" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //MINI WALL
        if (GameObject.FindWithTag("MiniWall") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("MiniWall");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("mwa", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("mwap" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("mwar" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //DYNAMITE
        if (GameObject.FindWithTag("Dynamite") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Dynamite");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("dtea", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("dtep" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("dter" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BLADE MINE
        if (GameObject.FindWithTag("BladeMine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("BladeMine");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("bma", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("bmp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("bmr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //ROAD BLOCK
        if (GameObject.FindWithTag("RoadBlock") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("RoadBlock");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("rblk", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("rblkp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("rblkr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //SPIKE FLOOR
        if (GameObject.FindWithTag("SpikeFloor") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("SpikeFloor");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("sflr", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("sflrp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("sflrr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //TURRET
        if (GameObject.FindWithTag("Turret") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Turret");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("tret", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("tretp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("tretr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //LAZER WALL
        if (GameObject.FindWithTag("LazerWall") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("LazerWall");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("lall", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("lallp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("lallr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BLASTER
        if (GameObject.FindWithTag("Blaster") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Blaster");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("bltall", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("bltallp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("bltallr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BAIT
        if (GameObject.FindWithTag("Bait") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Bait");
            int objLen = getObjArray.Length;
            PlayerPrefs.SetInt("_bit", objLen);

            for (int i = 0; i < objLen; i++)
            {
                PlayerPrefsX.SetVector3("bitp" + i, getObjArray[i].transform.position);
                PlayerPrefsX.SetQuaternion("bitr" + i, getObjArray[i].transform.rotation);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }

        info_Scr.ShowInfo("SAVED SETUP");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Wipes the layout both on disk and in the scene. It deletes the saved keys, destroys every
    /// tagged item with a taken icon, hides the detonator if any dynamite existed, and resets the
    /// token budget to power_Total without adding refunds one by one.
    /// </summary>
    public void Clear_SetUp()
    {
        audioEffects_Scr.PlayEffect("CameraRotate");
        ClearPreviousSaves();

        //MINES
        if (GameObject.FindWithTag("Mine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Mine");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                // Untagged first, as in Return_Power, so that ShowPower below no longer counts it.
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //STICKY MINES
        if (GameObject.FindWithTag("StickyMine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("StickyMine");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //TRIP WIRES
        if (GameObject.FindWithTag("TripWire") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("TripWire");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //AUTO GUNS
        if (GameObject.FindWithTag("AutoGun") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("AutoGun");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //GAS
        if (GameObject.FindWithTag("Gas") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Gas");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //MINI WALL
        if (GameObject.FindWithTag("MiniWall") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("MiniWall");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //DYNAMITE
        if (GameObject.FindWithTag("Dynamite") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Dynamite");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            // The detonator is hidden only in this branch, which runs only when at least one
            // dynamite existed.
            detonBtn.SetActive(false);

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BLADE MINE
        if (GameObject.FindWithTag("BladeMine") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("BladeMine");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //ROAD BLOCK
        if (GameObject.FindWithTag("RoadBlock") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("RoadBlock");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //SPIKE FLOOR
        if (GameObject.FindWithTag("SpikeFloor") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("SpikeFloor");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //TURRET
        if (GameObject.FindWithTag("Turret") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Turret");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //LAZER WALL
        if (GameObject.FindWithTag("LazerWall") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("LazerWall");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BLASTER
        if (GameObject.FindWithTag("Blaster") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Blaster");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);

                // A blaster's target is a separate object referenced by blTarget, so it is
                // destroyed on its own here. Return_Power instead parents it to the blaster so
                // that both go together.
                Destroy(getObjArray[i].GetComponent<Blaster_Scr>().blTarget.gameObject);

                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }
        //BAIT
        if (GameObject.FindWithTag("Bait") != null)
        {
            GameObject[] getObjArray = GameObject.FindGameObjectsWithTag("Bait");
            int objLen = getObjArray.Length;

            for (int i = 0; i < objLen; i++)
            {
                //SHOW TAKEN ICONS
                Show_TakenEffect(getObjArray[i].transform.position);
                getObjArray[i].tag = "Untagged";
                Destroy(getObjArray[i]);
            }

            Array.Clear(getObjArray, 0, getObjArray.Length);
        }

        // The full budget comes back in one step rather than through refunds per item, so the
        // result does not depend on the counts destroyed above.
        powerAmnt = power_Total;
        info_Scr.ShowInfo("CLEARED SETUP");
        // Writes the key deletions made by ClearPreviousSaves to disk.
        PlayerPrefs.Save();
        ShowPower();
    }

    /// <summary>
    /// Rebuilds the saved layout by calling CreateItem for each saved index, so each restored item
    /// is charged its current price against powerAmnt. Types are restored in a fixed order, and
    /// only types that have a count key are read.
    /// </summary>
    public void Load_SetUp()
    {
        //MINES
        if (PlayerPrefs.HasKey("ma"))
        {
            int amount = PlayerPrefs.GetInt("ma");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("mp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("mr" + i);

                // There is no token or cap check here. A save worth more than today's budget
                // drives powerAmnt below zero, and CheckForHacks in Start responds to that.
                CreateItem("Mine", getPos, getRot);
            }
        }
        //STICKYMINE
        if (PlayerPrefs.HasKey("smia"))
        {
            int amount = PlayerPrefs.GetInt("smia");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("smp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("smr" + i);

                CreateItem("StickyMine", getPos, getRot);
            }
        }
        //TRIPWIRE
        if (PlayerPrefs.HasKey("trwa"))
        {
            int amount = PlayerPrefs.GetInt("trwa");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("trp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("trr" + i);

                CreateItem("TripWire", getPos, getRot);
            }
        }
        //AUTO GUN
        if (PlayerPrefs.HasKey("aga"))
        {
            int amount = PlayerPrefs.GetInt("aga");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("agap" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("agar" + i);

                CreateItem("AutoGun", getPos, getRot);
            }
        }
        //GAS
        if (PlayerPrefs.HasKey("gaa"))
        {
            int amount = PlayerPrefs.GetInt("gaa");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("gaap" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("gaar" + i);

                CreateItem("Gas", getPos, getRot);
            }
        }
        //MINI WALL
        if (PlayerPrefs.HasKey("mwa"))
        {
            int amount = PlayerPrefs.GetInt("mwa");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("mwap" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("mwar" + i);

                CreateItem("MiniWall", getPos, getRot);
            }
        }
        //DYNAMITE
        if (PlayerPrefs.HasKey("dtea"))
        {
            int amount = PlayerPrefs.GetInt("dtea");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("dtep" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("dter" + i);

                // Restoring dynamite through CreateItem also sets the blast rings and shows the
                // detonator again.
                CreateItem("Dynamite", getPos, getRot);
            }
        }
        //BLADE MINE
        if (PlayerPrefs.HasKey("bma"))
        {
            int amount = PlayerPrefs.GetInt("bma");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("bmp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("bmr" + i);

                CreateItem("BladeMine", getPos, getRot);
            }
        }
        //ROAD BLOCK
        if (PlayerPrefs.HasKey("rblk"))
        {
            int amount = PlayerPrefs.GetInt("rblk");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("rblkp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("rblkr" + i);

                CreateItem("RoadBlock", getPos, getRot);
            }
        }
        //SPIKE FLOOR
        if (PlayerPrefs.HasKey("sflr"))
        {
            int amount = PlayerPrefs.GetInt("sflr");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("sflrp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("sflrr" + i);

                CreateItem("SpikeFloor", getPos, getRot);
            }
        }
        //TURRET
        if (PlayerPrefs.HasKey("tret"))
        {
            int amount = PlayerPrefs.GetInt("tret");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("tretp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("tretr" + i);

                CreateItem("Turret", getPos, getRot);
            }
        }
        //LAZER WALL
        if (PlayerPrefs.HasKey("lall"))
        {
            int amount = PlayerPrefs.GetInt("lall");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("lallp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("lallr" + i);

                CreateItem("LazerWall", getPos, getRot);
            }
        }
        //BLASTER
        if (PlayerPrefs.HasKey("bltall"))
        {
            int amount = PlayerPrefs.GetInt("bltall");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("bltallp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("bltallr" + i);

                CreateItem("Blaster", getPos, getRot);
            }
        }
        //BAIT
        if (PlayerPrefs.HasKey("_bit"))
        {
            int amount = PlayerPrefs.GetInt("_bit");
            for (int i = 0; i < amount; i++)
            {
                Vector3 getPos = PlayerPrefsX.GetVector3("bitp" + i);
                Quaternion getRot = PlayerPrefsX.GetQuaternion("bitr" + i);

                CreateItem("Bait", getPos, getRot);
            }
        }
    }

    /// <summary>
    /// Clones the scene's TakenIcon into TakenFrame, places it at the screen point of a world
    /// position and puts it last among its siblings so it draws on top. It destroys the clone after
    /// ten frame-times, which is 0.2 s at 0.02 s per frame and a time scale of 1.
    /// </summary>
    void Show_TakenEffect(Vector3 pos)
    {
        GameObject takenIcon = Instantiate(GameObject.Find("TakenIcon"));
        takenIcon.transform.SetParent(GameObject.Find("TakenFrame").transform, false);
        takenIcon.transform.SetAsLastSibling();
        takenIcon.transform.position = Camera.main.WorldToScreenPoint(pos);

        Destroy(takenIcon, (10)*Time.deltaTime / Time.timeScale);
    }

    /// <summary>
    /// Removes one placed item, if given, and refunds its cost by type name. The refund is applied
    /// even when itemObj is null, except for "Blaster", which needs itemObj.
    /// </summary>
    public void Return_Power(string _Item, GameObject itemObj)
    {
        // Untagging before Destroy matters because Destroy finishes at the end of the frame.
        // Without it, the Dynamite search below and the ShowPower counts at the end would still
        // find this item.
        if (itemObj != null)
        {
            Show_TakenEffect(itemObj.transform.position);
            itemObj.tag = "Untagged";
            Destroy(itemObj);
        }

        if (_Item == "Dynamite")
        {
            GameObject[] _dynamiteObj = GameObject.FindGameObjectsWithTag("Dynamite");

            // The search runs after untagging, so a Length of 0 means the removed charge was the
            // last one. Otherwise the first remaining charge gets the ring and the detonator is
            // shown.
            if (_dynamiteObj.Length == 0)
            {
                detonBtn.SetActive(false);
            }
            else if (_dynamiteObj.Length > 0)
            {
                _dynamiteObj[0].transform.Find("DynaRing").GetComponent<MeshRenderer>().enabled = true;
                detonBtn.SetActive(true);
            }

            Array.Clear(_dynamiteObj, 0, _dynamiteObj.Length);
        }
        //Blaster remove target if destroyed
        if(_Item == "Blaster")
        {
            // itemObj is already queued for destruction, so parenting the target under it makes
            // the target go with it at the end of the frame.
            itemObj.GetComponent<Blaster_Scr>().blTarget.transform.parent = itemObj.transform;
        }

        // The refund mirrors CreateItem's charge, so placing and then removing a turret leaves
        // powerAmnt where it started: 10 down, then 10 back. Unknown names refund nothing, but
        // ShowPower still runs.
        switch (_Item)
        {
            case "Mine":
                powerAmnt += mineCost;
                break;
            case "StickyMine":
                powerAmnt += stickymineCost;
                break;
            case "TripWire":
                powerAmnt += tripwireCost;
                break;
            case "AutoGun":
                powerAmnt += autogunCost;
                break;
            case "Gas":
                powerAmnt += gasCost;
                break;
            case "MiniWall":
                powerAmnt += miniWallCost;
                ResetAll_RayItems("AutoGun");
                break;
            case "Dynamite":
                powerAmnt += dynamiteCost;
                break;
            case "BladeMine":
                powerAmnt += bladeMineCost;
                break;
            case "RoadBlock":
                powerAmnt += roadBlockCost;
                ResetAll_RayItems("AutoGun");
                break;
            case "SpikeFloor":
                powerAmnt += spikeFloorCost;
                break;
            case "Turret":
                powerAmnt += turretCost;
                break;
            case "LazerWall":
                powerAmnt += lazerWallCost;
                break;
            case "Blaster":
                powerAmnt += blasterCost;
                ResetAll_RayItems("AutoGun");
                break;
            case "Bait":
                powerAmnt += baitCost;
                break;
        }
        ShowPower();
    }
}
