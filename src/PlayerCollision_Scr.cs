/*
 * Reacts to trigger contacts on the player: zombie hits cost health and can end the game, ammo
 * pickups are handed to AmmoManager_Scr by object name, and while the inventory is in Remove mode,
 * touching a placed trap or device returns it to the inventory.
 */
using UnityEngine;

public class PlayerCollision_Scr : MonoBehaviour {
	
	PlayerManager playerManager;
	AudioEffects_Scr audioEffects_Scr;
	PlayerInv_Scr playerInv_Scr;

	void Start () {
		playerManager = GameObject.Find ("LevelManager").GetComponent<PlayerManager>();
		audioEffects_Scr = GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>();
		playerInv_Scr = GameObject.Find ("LevelManager").GetComponent<PlayerInv_Scr>();
	}

	void OnTriggerEnter (Collider other) {
	
		if(other.tag == "Zomb"){
			// Moves the zombie one unit opposite to its own forward direction.
			other.transform.position -= other.transform.forward * 1;
			
		   // Health only drops while above 0, so it never goes negative; the blood effect and hurt
		   // sound below still play at 0.
		   if(playerInv_Scr.plyHealth > 0){	
			   playerInv_Scr.plyHealth --;
			   playerManager.Status_Show("Show_Health");
			   
			   if(playerInv_Scr.plyHealth <= 0){
				playerManager.PlayerState("Lose");
				   GameObject.Find("MainCamera").transform.LookAt(transform);
				   // On death the camera faces the player with a narrow 6-degree view, and the
				   // player swaps places with the Dead_Player object.
				   GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView = 6;
				   Vector3 tPos = transform.position;
				   transform.position = GameObject.Find("Dead_Player").transform.position;
				   GameObject.Find("Dead_Player").transform.position = tPos;
			   }
			   			
		   }
		
		   GameObject.Find ("LevelManager").GetComponent<Effects_Scr>().Create_Effect("F_Blood_1", transform.position);
			
		   audioEffects_Scr.PlayEffect("PlayerHurt");
		}
		
		if(other.tag == "WeapAmmo"){
		  // The collider is turned off before anything else because Destroy waits until the frame
		  // ends, so the pickup can't trigger again meanwhile.
		  other.GetComponent<BoxCollider>().enabled = false;
		    if(other.name == "GrenadeAmmo"){
			    Destroy(other.gameObject);		
			    GameObject.Find ("LevelManager").GetComponent<AmmoManager_Scr>().Grenade_Add();
		    }else if(other.name == "AssaultAmmo"){
			    Destroy(other.gameObject);		
			    GameObject.Find ("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("AssaultWeap" , true);
		    }else if(other.name == "SniperAmmo"){
			    Destroy(other.gameObject);		
			    GameObject.Find ("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("SniperWeap" , true);
		    }else if(other.name == "RocketAmmo"){
			    Destroy(other.gameObject);		
			    GameObject.Find ("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("RocketWeap" , true);
		    }else if(other.name == "BigboyAmmo"){
			    Destroy(other.gameObject);		
			    GameObject.Find ("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("BigboyWeap" , true);
		    }
				    
		}
		
		if(playerInv_Scr != null){
		if(playerInv_Scr.placeRemove_State == "Remove"){
		 if(other.tag == "Mine" ||  other.tag == "StickyMine" || other.tag == "TripWire" || other.tag == "AutoGun" ||  
		 other.tag == "Gas" ||  other.tag == "MiniWall" ||  other.tag == "Dynamite" || other.tag == "BladeMine" ||  other.tag == "RoadBlock" || 
		 other.tag == "SpikeFloor" ||  other.tag == "Turret" || other.tag == "LazerWall" ||  other.tag == "Blaster" || other.tag == "Bait" 
		 ){
		 		 // Disabling the collider stops further trigger contacts with this object, so one
		 		 // touch yields one Return_Power call.
		 		 other.GetComponent<BoxCollider>().enabled = false;
				 playerInv_Scr.Return_Power(other.tag, other.gameObject);
				 audioEffects_Scr.PlayEffect("CameraRotate");
		 }
		}
		}
		
	}
	
}
