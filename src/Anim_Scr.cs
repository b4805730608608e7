using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the hero's weapon slots: four body item places, one hand position (ItemPos_2), the slot
/// button sprites, the held-weapon name and the arm and leg poses.
/// </summary>
public class Anim_Scr : MonoBehaviour {

	public Sprite texture_weapEmpty;
	public Sprite texture_assault;
	public Sprite texture_hg;
	public Sprite texture_rkt;
	public Sprite texture_bboy;
	public Sprite texture_sn;
	private GameObject player;
	public string nowWeap;
	public GameObject gFlash;
	private float legDist;
	private float legSpd;
	private GameObject arm_1;
	private GameObject arm_2;



	// Use this for initialization
	void Awake () {
		// Relies on scene objects found by name ("Player", Body/Arms/Arm_1 and Arm_2); a renamed
		// child makes these lookups fail.
		player = GameObject.Find("Player");
		nowWeap = string.Empty;
		gFlash = null;
		// legDist is how far a leg swings either side of the hip on local z; legSpd is its speed in
		// units per second.
		legDist = 0.07f;
		legSpd = 1.8f;
		arm_1 = player.transform.Find("Body").transform.Find("Arms").transform.Find("Arm_1").gameObject;
		arm_2 = player.transform.Find("Body").transform.Find("Arms").transform.Find("Arm_2").gameObject;
		// Starts in the idle pose with an empty hand, so every empty slot button shows the empty
		// sprite.
		ChangeArms("Idle", string.Empty);
	}



	public void ChangeArms(string _state, string _item)
	{
		int holdArm = 0;
		// Only "Idle" and the five weapon names are known; any other state leaves holdArm at 0, so
		// neither arm changes and no item is placed.
		switch(_state)
		{
		case "Idle":
			holdArm = 1;
			break;
		case "AssaultWeap":
			holdArm = 2;
			break;
		case "SniperWeap":
			holdArm = 2;
			break;
		case "HGWeap":
			holdArm = 2;
			break;
		case "RocketWeap":
			holdArm = 2;
			break;
		case "BigboyWeap":
			holdArm = 2;
			break;
		}
		switch(holdArm)
		{
		case 1:
			//Idle hand Holding
			arm_1.SetActive (true);
			arm_2.SetActive (false);
			break;
		case 2:
			//Weapon Hand Holding
			arm_1.SetActive (false);
			arm_2.SetActive (true);
			break;
		}
		// The item is placed after the arms switch, so the hand chosen here is the one the item
		// lands in.
		CreateItem_PlaceOnPlayer(_item, holdArm);
	}




	private void CreateItem_PlaceOnPlayer(string _item, int holdArm)
	{
		Transform it_1 = player.transform.Find("Body").transform.Find("ItemPlace_1").transform;
		Transform it_2 = player.transform.Find("Body").transform.Find("ItemPlace_2").transform;
		Transform it_3 = player.transform.Find("Body").transform.Find("ItemPlace_3").transform;
		Transform it_4 = player.transform.Find("Body").transform.Find("ItemPlace_4").transform;
		// Idle only refreshes buttons of empty slots; filled slots keep the sprite they already
		// show.
		if(holdArm == 1) //Idle
		{
			nowWeap = string.Empty;
			gFlash = null;
			if(it_1.childCount == 0)
			{
				Show_WeaponBtn_Sprite(GameObject.Find("WSwitch1"), "Empty");
			}
			if(it_2.childCount == 0)
			{
				Show_WeaponBtn_Sprite(GameObject.Find("WSwitch2"), "Empty");
			}
			if(it_3.childCount == 0)
			{
				Show_WeaponBtn_Sprite(GameObject.Find("WSwitch3"), "Empty");
			}
			if(it_4.childCount == 0)
			{
				Show_WeaponBtn_Sprite(GameObject.Find("WSwitch4"), "Empty");
			}
			return;
		}
		if(holdArm == 2) //Get item from Player (hand)
		{
			GameObject itPos_2 = player.transform.Find("Body").transform.Find("Arms").transform.Find("ItemPos").transform.Find("ItemPos_2").gameObject;
			// 1 Get weapon from ItemPos_2 to other empty place with weapon
			if(itPos_2.transform.childCount > 0)
			{					
				GameObject itm_2 = itPos_2.transform.GetChild (0).gameObject;
				// Unparent before moving, so the hand position no longer counts it as a child.
				itm_2.transform.parent = null;
				if(it_1.childCount == 0)
				{
					itm_2.transform.SetPositionAndRotation(it_1.position, it_1.rotation);
					itm_2.transform.parent = it_1;
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch1"), itm_2.name);
				}		
				else
					if(it_2.childCount == 0)
				{
					itm_2.transform.SetPositionAndRotation(it_2.position, it_2.rotation);
					itm_2.transform.parent = it_2;
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch2"), itm_2.name);
				}	
				else
					if(it_3.childCount == 0)
				{
					itm_2.transform.SetPositionAndRotation(it_3.position, it_3.rotation);
					itm_2.transform.parent = it_3;
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch3"), itm_2.name);
				}
				else							
					if(it_4.childCount == 0)
				{
					itm_2.transform.SetPositionAndRotation(it_4.position, it_4.rotation);
					itm_2.transform.parent = it_4;
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch4"), itm_2.name);
				}
			}
			// 2 Place weapon on ItemPos_2
			if(itPos_2.transform.childCount == 0)
			{
				// The weapon is found by tag, so each weapon's tag must equal the state name
				// passed in (e.g. "AssaultWeap").
				GameObject.FindWithTag(_item).transform.SetPositionAndRotation(itPos_2.transform.position, itPos_2.transform.rotation);
				GameObject.FindWithTag(_item).transform.parent = itPos_2.transform;
				// The slot the weapon came from now shows the empty sprite.
				if(it_1.childCount == 0) { Show_WeaponBtn_Sprite(GameObject.Find("WSwitch1"), "Empty"); }
				if(it_2.childCount == 0) { Show_WeaponBtn_Sprite(GameObject.Find("WSwitch2"), "Empty"); }
				if(it_3.childCount == 0) { Show_WeaponBtn_Sprite(GameObject.Find("WSwitch3"), "Empty"); }
				if(it_4.childCount == 0) { Show_WeaponBtn_Sprite(GameObject.Find("WSwitch4"), "Empty"); }
			}

			//Weapon Vars:
			nowWeap = _item;
			// Every weapon needs a GunBody/GunFlash child, or this lookup fails.
			gFlash = GameObject.FindWithTag(_item).transform.Find("GunBody").transform.Find("GunFlash").gameObject;
			return;
		}
	}



	/// <summary>
	/// Swaps the held weapon with the one in the pressed slot. With an empty hand it equips the
	/// slot's weapon through ChangeArms instead. An empty slot does nothing.
	/// </summary>
	public void SwitchWeaps(string _btnName)
	{		
		//ItemPos_2:
		GameObject itPos_2 = player.transform.Find("Body").transform.Find("Arms").transform.Find("ItemPos").transform.Find("ItemPos_2").gameObject;
		Transform it_1 = player.transform.Find("Body").transform.Find("ItemPlace_1").transform;
		Transform it_2 = player.transform.Find("Body").transform.Find("ItemPlace_2").transform;
		Transform it_3 = player.transform.Find("Body").transform.Find("ItemPlace_3").transform;
		Transform it_4 = player.transform.Find("Body").transform.Find("ItemPlace_4").transform;
		if(_btnName == "WSwitch1") // SWITCH WEAPON 1:
		{
			if(it_1.childCount > 0)
			{	
				//Switch with Handing weapon:
				if(nowWeap != string.Empty)
				{
					// The held weapon is found by its object name, so the object name and the tag
					// used when equipping must match.
					GameObject weapon_1 = GameObject.Find (nowWeap);
					weapon_1.transform.parent = null;
					// Both weapons are unparented before reparenting, so the slot and the hand
					// never hold two children at once.
					GameObject weapon_2 = it_1.transform.GetChild (0).gameObject;
					weapon_2.transform.parent = null;
					weapon_1.transform.SetPositionAndRotation(it_1.position, it_1.rotation);
					weapon_1.transform.parent = it_1.transform;
					weapon_2.transform.SetPositionAndRotation(itPos_2.transform.position, itPos_2.transform.rotation);
					weapon_2.transform.parent = itPos_2.transform;
					//Set Equiped Weapon:
					nowWeap = weapon_2.name;
					gFlash = weapon_2.transform.Find("GunBody").transform.Find("GunFlash").gameObject;
					//change btn texture to previous weapon
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch1"), weapon_1.name);
					//Ammo for previous weapon:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_1.name, false);
					//Ammo for weapon to equipe:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_2.name, false);
					//Change Arms sprite:
					Show_WeaponBtn_Sprite(GameObject.Find("HoldWeap_Image"), weapon_2.name);
					//Change holding weapon name:
					Show_HoldWeaponName(weapon_2.name);
				}
				//Switch with handing empty:
				else
				{
					GameObject weapon_2 = it_1.transform.GetChild (0).gameObject;
					string name_2 = weapon_2.name;
					// The slot weapon's name is used as both state and tag, so weapon object names
					// must match the cases in ChangeArms.
					ChangeArms(name_2, name_2);
				}
			}
		}
		else
		if(_btnName == "WSwitch2") // SWITCH WEAPON 2:
		{
			if(it_2.childCount > 0)
			{
				//Switch with Handing weapon:
				if(nowWeap != string.Empty)
				{
					GameObject weapon_1 = GameObject.Find (nowWeap);
					weapon_1.transform.parent = null;
					GameObject weapon_2 = it_2.transform.GetChild (0).gameObject;
					weapon_2.transform.parent = null;
					weapon_1.transform.SetPositionAndRotation(it_2.position, it_2.rotation);
					weapon_1.transform.parent = it_2.transform;
					weapon_2.transform.SetPositionAndRotation (itPos_2.transform.position, itPos_2.transform.rotation);
					weapon_2.transform.parent = itPos_2.transform;
					//Set Equiped Weapon:
					nowWeap = weapon_2.name;
					gFlash = weapon_2.transform.Find("GunBody").transform.Find("GunFlash").gameObject;
					//change btn texture to previous weapon
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch2"), weapon_1.name);
					//Ammo for previous weapon:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_1.name, false);
					//Ammo for weapon to equipe:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_2.name, false);
					//Change Arms sprite:
					Show_WeaponBtn_Sprite(GameObject.Find("HoldWeap_Image"), weapon_2.name);
					//Change holding weapon name:
					Show_HoldWeaponName(weapon_2.name);
				}
				//Switch with handing empty:
				else
				{
					GameObject weapon_2 = it_2.transform.GetChild (0).gameObject;
					string name_2 = weapon_2.name;
					ChangeArms(name_2, name_2);
				}
			}
		}
		else
		if(_btnName == "WSwitch3") // SWITCH WEAPON 3:
		{
			if(it_3.childCount > 0)
			{
				//Switch with Handing weapon:
				if(nowWeap != string.Empty)
				{
					GameObject weapon_1 = GameObject.Find (nowWeap);
					weapon_1.transform.parent = null;
					GameObject weapon_2 = it_3.transform.GetChild (0).gameObject;
					weapon_2.transform.parent = null;
					weapon_1.transform.SetPositionAndRotation(it_3.position, it_3.rotation);
					weapon_1.transform.parent = it_3.transform;
					weapon_2.transform.SetPositionAndRotation (itPos_2.transform.position, itPos_2.transform.rotation);
					weapon_2.transform.parent = itPos_2.transform;
					//Set Equiped Weapon:
					nowWeap = weapon_2.name;
					gFlash = weapon_2.transform.Find("GunBody").transform.Find("GunFlash").gameObject;
					//change btn texture to previous weapon
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch3"), weapon_1.name);
					//Ammo for previous weapon:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_1.name, false);
					//Ammo for weapon to equipe:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_2.name, false);
					//Change Arms sprite:
					Show_WeaponBtn_Sprite(GameObject.Find("HoldWeap_Image"), weapon_2.name);
					//Change holding weapon name:
					Show_HoldWeaponName(weapon_2.name);
				}
				//Switch with handing empty:
				else
				{
					GameObject weapon_2 = it_3.transform.GetChild (0).gameObject;
					string name_2 = weapon_2.name;
					ChangeArms(name_2, name_2);
				}
			}
		}
		else
		if(_btnName == "WSwitch4") // SWITCH WEAPON 4:
		{
			if(it_4.childCount > 0)
			{
				//Switch with Handing weapon:
				if(nowWeap != string.Empty)
				{
					GameObject weapon_1 = GameObject.Find (nowWeap);
					weapon_1.transform.parent = null;
					GameObject weapon_2 = it_4.transform.GetChild (0).gameObject;
					weapon_2.transform.parent = null;
					weapon_1.transform.SetPositionAndRotation(it_4.position, it_4.rotation);
					weapon_1.transform.parent = it_4.transform;
					weapon_2.transform.SetPositionAndRotation (itPos_2.transform.position, itPos_2.transform.rotation);
					weapon_2.transform.parent = itPos_2.transform;
					//Set Equiped Weapon:
					nowWeap = weapon_2.name;
					gFlash = weapon_2.transform.Find("GunBody").transform.Find("GunFlash").gameObject;
					//change btn texture to previous weapon
					Show_WeaponBtn_Sprite(GameObject.Find("WSwitch4"), weapon_1.name);
					//Ammo for previous weapon:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_1.name, false);
					//Ammo for weapon to equipe:
					GetComponent<AmmoManager_Scr>().Ammo_Add(weapon_2.name, false);
					//Change Arms sprite:
					Show_WeaponBtn_Sprite(GameObject.Find("HoldWeap_Image"), weapon_2.name);
					//Change holding weapon name:
					Show_HoldWeaponName(weapon_2.name);
				}
				//Switch with handing empty:
				else
				{
					GameObject weapon_2 = it_4.transform.GetChild (0).gameObject;
					string name_2 = weapon_2.name;
					ChangeArms(name_2, name_2);
				}
			}
		}
		//BigBoy Target too:
		if(nowWeap == "BigboyWeap")
		{
			GameObject target = GameObject.Find(nowWeap).transform.Find ("BBTarg").gameObject;
			target.transform.localScale = new Vector3 (1.165f, 1.165f, 1.165f);
			target.GetComponent<SpriteRenderer> ().enabled = true;
			//Set Height:
			target.transform.position = new Vector3(target.transform.position.x, player.transform.Find("Shad").transform.position.y, target.transform.position.z);
		}
		else
		if(nowWeap != "BigboyWeap" && GameObject.Find ("BBTarg").GetComponent<SpriteRenderer> ().enabled == true)
		{
			GameObject.Find ("BBTarg").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("BBTarg").transform.localScale = new Vector3 (0f, 0f, 0f);
		}
	}



	/// <summary>
	/// "Empty" shows the empty-slot image; names with no case leave the sprite as it is.
	/// </summary>
	public void Show_WeaponBtn_Sprite(GameObject _btn, string weapName)
	{
		switch(weapName)
		{
		case "Empty":
			_btn.GetComponent<Image> ().sprite = texture_weapEmpty;
			break;
		case "AssaultWeap":
			_btn.GetComponent<Image> ().sprite = texture_assault;
			break;
		case "SniperWeap":
			_btn.GetComponent<Image> ().sprite = texture_sn;
			break;
		case "HGWeap":
			_btn.GetComponent<Image> ().sprite = texture_hg;
			break;
		case "RocketWeap":
			_btn.GetComponent<Image> ().sprite = texture_rkt;
			break;
		case "BigboyWeap":
			_btn.GetComponent<Image> ().sprite = texture_bboy;
			break;
		}
	}
	public void Show_HoldWeaponName(string _holdWeap)
	{
		// Names with no case, such as an empty string, leave the text as it is.
		switch(_holdWeap)
		{
		case "HGWeap":
			GameObject.Find ("WeapName_Txt").GetComponent<Text> ().text = "Handgun";		
			break;
		case "AssaultWeap":
			GameObject.Find ("WeapName_Txt").GetComponent<Text> ().text = "Assault";		
			break;
		case "SniperWeap":
			GameObject.Find ("WeapName_Txt").GetComponent<Text> ().text = "Sniper";		
			break;
		case "BigboyWeap":
			GameObject.Find ("WeapName_Txt").GetComponent<Text> ().text = "Bigboy";		
			break;
		case "RocketWeap":
			GameObject.Find ("WeapName_Txt").GetComponent<Text> ().text = "Rocket";		
			break;
		}
	}

	/// <summary>
	/// Call once per frame. Leg1 and Leg2 swing in opposite directions on z, and the first child's
	/// name records the current direction.
	/// </summary>
	public void MoveLegs(Transform hipTrans)
	{
		// The legs' local positions are in the hip's own space, where the hip sits at the origin.
		Vector3 hipOriginPos = Vector3.zero;
		Transform LegOne = hipTrans.GetChild (0).transform;
		Transform LegTwo = hipTrans.GetChild (1).transform;
		Vector3 oneLegPos = LegOne.localPosition;
		if(LegOne.name == "Leg1")
		{
			//Moving to left position and back to right
			if(oneLegPos.z < hipOriginPos.z + legDist)
			{
				LegOne.Translate(Vector3.forward * legSpd*Time.deltaTime);
				LegTwo.Translate(Vector3.back * legSpd*Time.deltaTime);
			}
			//Change leg after going left:
			if(oneLegPos.z >= hipOriginPos.z + legDist)
			{
				// Renaming the child flips the direction for the next frame.
				LegOne.name = "Leg2";
			}
		}
		else
			if(LegOne.name == "Leg2")
		{			
			//Moving to right position and back to left
			if(oneLegPos.z > hipOriginPos.z -legDist)
			{
				LegOne.Translate(Vector3.back * legSpd*Time.deltaTime);
				LegTwo.Translate(Vector3.forward * legSpd*Time.deltaTime);
			}
			//Change leg after going right:
			if(oneLegPos.z <= hipOriginPos.z - legDist)
			{
				LegOne.name = "Leg1";
			}
		}
	}
}
