/*
 * Keeps the player's weapon ammo counters and their on-screen labels in step, and marks each
 * refill with a short-lived arrow image and a sound. Awake caches three things: the player object,
 * its PlayerJoystick_Script (which holds the per-weapon ammo and max values) and the audio effect
 * player. Every public method relies on those references, so Awake has to have run before any of
 * them is called. Show_RemainAmmo rewrites only the in-hand label. Ammo_Add first finds which of
 * five item slots carries the named weapon, then refills it and updates that slot's label and
 * arrow. Grenade_Add runs the same refill, arrow and sound steps for the grenade count kept in
 * PlayerInv_Scr.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoManager_Scr : MonoBehaviour {

    private GameObject ply;
    /// <summary>
    /// Holds ammo_Assault, ammo_Bigboy, ammo_Rocket, ammo_Sniper and their _Max values; every count
    /// read or changed in this class lives on that component.
    /// </summary>
    private PlayerJoystick_Script PJoy_Script;

    private AudioEffects_Scr audEff_Scr;

    void Awake() {
        ply = GameObject.Find("Player");
        // The player and audio references are taken in Awake so other scripts can call these
        // methods from their Start.
        PJoy_Script = ply.GetComponent<PlayerJoystick_Script>();
        audEff_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
    }

    //Show the ammo numbers
    public void Show_RemainAmmo(string weap) {
        // Writes only the SAmmo0 label. If no SAmmo0 object exists, nothing happens, and a weapon
        // name outside the five cases leaves the text as it was.
        if (GameObject.Find("SAmmo0") != null) {
            Text _sAmmo = GameObject.Find("SAmmo0").GetComponent<Text>();
            switch (weap) {
                case "HGWeap":
                    _sAmmo.text = "---";
                    break;
                case "AssaultWeap":
                    _sAmmo.text = PJoy_Script.ammo_Assault.ToString();
                    break;
                case "BigboyWeap":
                    _sAmmo.text = PJoy_Script.ammo_Bigboy.ToString();
                    break;
                case "RocketWeap":
                    _sAmmo.text = PJoy_Script.ammo_Rocket.ToString();
                    break;
                case "SniperWeap":
                    _sAmmo.text = PJoy_Script.ammo_Sniper.ToString();
                    break;
            }
        }
    }
    //Re-Fill the ammo
    //
    // SetAmmo Link a function for showing up the arrow
    //
    public void Ammo_Add(string weap, bool arrowShow) {
        
        // Stays 0 when weap matches no slot, so an unlisted weapon falls back to the SAmmo0 label
        // and the WSwitch0 arrow.
        int weap_slot = 0;
        // WSwitch0 is on hand
        Transform slot_0;
        // 进入是否存在此物品的check
        Transform slot_1 = ply.transform.Find("Body").transform.Find("ItemPlace_1").transform;
        Transform slot_2 = ply.transform.Find("Body").transform.Find("ItemPlace_2").transform;
        Transform slot_3 = ply.transform.Find("Body").transform.Find("ItemPlace_3").transform;
        Transform slot_4 = ply.transform.Find("Body").transform.Find("ItemPlace_4").transform;

        // Slot 0 is the item held in the arms and slots 1 to 4 are the body item places. Each slot
        // is matched only by the name of its first child, checked in order 0 to 4, and the first
        // match wins.
        slot_0 = ply.transform.Find("Body").transform.Find("Arms").transform.Find("ItemPos").transform.Find("ItemPos_2").transform;

        if (slot_0.GetChild(0).name == weap) {
            weap_slot = 0;
        }
        else if (slot_1.GetChild(0).name == weap) {
            weap_slot = 1;
        }
        else if (slot_2.GetChild(0).name == weap) {
            weap_slot = 2;
        }
        else if (slot_3.GetChild(0).name == weap) {
            weap_slot = 3;
        }
        else if (slot_4.GetChild(0).name == weap) {
            weap_slot = 4;
        }

        // With no label for the found slot, the method returns before any refill, arrow or sound.
        if (GameObject.Find("SAmmo" + weap_slot.ToString()) == null) {
            return;
        }

        // Adds the whole max value on top of what is left, with no cap: 12 rounds with a max of 30
        // becomes 42. HGWeap and unknown names change no count.
        if (arrowShow) {
            switch (weap) {
                case "AssaultWeap":
                    PJoy_Script.ammo_Assault += PJoy_Script.ammo_Assault_Max;
                    break;
                case "BigboyWeap":
                    PJoy_Script.ammo_Bigboy += PJoy_Script.ammo_Bigboy_Max;
                    break;
                case "RocketWeap":
                    PJoy_Script.ammo_Rocket += PJoy_Script.ammo_Rocket_Max;
                    break;
                case "SniperWeap":
                    PJoy_Script.ammo_Sniper += PJoy_Script.ammo_Sniper_Max;
                    break;
            }
        }


        // Runs whether or not arrowShow is set, so a call with false only refreshes the label and
        // plays the sound. HGWeap always shows "---".
        switch (weap) {
            case "HGWeap":
                GameObject.Find("SAmmo" + weap_slot.ToString()).GetComponent<Text>().text = "---";
                break;
            case "AssaultWeap":
                GameObject.Find("SAmmo" + weap_slot.ToString()).GetComponent<Text>().text = PJoy_Script.ammo_Assault.ToString();
                break;
            case "BigboyWeap":
                GameObject.Find("SAmmo" + weap_slot.ToString()).GetComponent<Text>().text = PJoy_Script.ammo_Bigboy.ToString();
                break;
            case "RocketWeap":
                GameObject.Find("SAmmo" + weap_slot.ToString()).GetComponent<Text>().text = PJoy_Script.ammo_Rocket.ToString();
                break;
            case "SniperWeap":
                GameObject.Find("SAmmo" + weap_slot.ToString()).GetComponent<Text>().text = PJoy_Script.ammo_Sniper.ToString();
                break;
        }

        // Remove the old arrow clone
        if (GameObject.Find("WSwitch" + weap_slot.ToString()).transform.Find("gAClone") != null) {
            // The clone is named gAClone, unlike its GotArrowN template, so this lookup finds and
            // removes only an earlier clone and never the template.
            Destroy(GameObject.Find("WSwitch" + weap_slot.ToString()).transform.Find("gAClone").gameObject);
        }



        if (arrowShow) {
            GameObject _gotArrow = GameObject.Find("WSwitch" + weap_slot.ToString()).transform.Find("GotArrow" + weap_slot.ToString()).gameObject;

            GameObject arrowClone = Instantiate(_gotArrow);
            arrowClone.name = "gAClone";
            arrowClone.transform.SetParent(GameObject.Find("WSwitch" + weap_slot.ToString()).transform, false);
            // The copy's Image is switched on explicitly, so it shows even when the template's
            // Image is off.
            arrowClone.GetComponent<Image>().enabled = true;

            // The lifetime is 50 frames of the current unscaled frame time: at 50 frames per
            // second with timeScale 1, 50 * 0.02 / 1 = 1 second.
            Destroy(arrowClone, 50 * Time.deltaTime / Time.timeScale);
        }


        audEff_Scr.PlayEffect("TurretPlace");
    }

    //-------------------
    // GRENADE ADD
    //
    public void Grenade_Add() {

        // refills grenade
        PlayerInv_Scr playerInv = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();
        playerInv.plyGrenade++;
        // Needs a PlayerManager on this same GameObject, because GetComponent looks only here.
        GetComponent<PlayerManager>().Status_Show("Show_Grenade");

        // Clear the old arrow
        if (playerInv.grenadeBtn.transform.Find("_gotArrow") != null) {
            // The clone is named _gotArrow, unlike the GotArrow template, so repeated pickups
            // replace the previous arrow instead of stacking copies.
            Destroy(playerInv.grenadeBtn.transform.Find("_gotArrow").gameObject);
        }

        // New item arrow
        GameObject _gotArrow = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>().grenadeBtn.transform.Find("GotArrow").gameObject;

        GameObject gotArrowObj = Instantiate(_gotArrow);
        gotArrowObj.name = "_gotArrow";
        gotArrowObj.transform.SetParent(playerInv.grenadeBtn.transform, false);
        gotArrowObj.GetComponent<Image>().enabled = true;

        // Same 50-frame lifetime as the weapon arrow in Ammo_Add.
        Destroy(gotArrowObj, 50 * Time.deltaTime / Time.timeScale);

        // Audio
        audEff_Scr.PlayEffect("TurretPlace");
    }
}
