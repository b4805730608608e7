/*
 * Handles what a fired bolt does when its trigger touches something, branching on the other
 * collider's tag and on this object's own name. A Solid hit either freezes the bolt in place as a
 * used bolt or spawns impact effects and destroys it. A Zomb hit reads the target's health from a
 * child name and passes it, with a per-bolt damage value, to the enemy manager. Gas and WeapAmmo
 * hits destroy both objects; ammo pickups also add ammunition through the level's ammo manager.
 * Effects and sounds are reached on every hit by calling GameObject.Find on LevelManager and
 * Audio_Effects.
 */
using UnityEngine;
using System;

public class Bolt_scr : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		
		//Bolt == Solid -----------------------------------------------------------
		
		if(other.tag == "Solid" && tag == "Bolt"){		
			Effects_Scr effaScr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
			
			// RKTBolt and BBBolt pass this check as well as the later ones, so they are stopped
			// and retagged here, then blown up and destroyed below. Only _Bolt stays behind, stuck
			// at the hit point with its collider and script off.
			if(name == "_Bolt" || name == "RKTBolt" || name == "BBBolt"){
				GetComponent<Rigidbody>().velocity = Vector3.zero ;
				tag = "UsedBolt";
				gameObject.GetComponent<Bolt_scr>().enabled = false;
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			if(name == "ABolt"){
				effaScr.Create_Effect("S1",transform.position);
				effaScr.Create_Effect("BD_A",transform.position);
				Destroy(gameObject);
			}
			if(name == "HGBolt"){
				effaScr.Create_Effect("S1",transform.position);
				effaScr.Create_Effect("BD_A",transform.position);
				Destroy(gameObject);
			}
			// SNBolt only spawns effects here; it is neither stopped nor destroyed, so it keeps
			// flying through solid objects.
			if(name == "SNBolt"){
				effaScr.Create_Effect("S1",transform.position);
				effaScr.Create_Effect("Hit2",transform.position);
				effaScr.Create_Effect("BD_A",transform.position);
			}
			if(name == "RKTBolt"){
				effaScr.Create_Effect("S2",transform.position);
				effaScr.Create_Effect("HLO_1",transform.position);
				effaScr.Create_Effect("BR_A",transform.position);
				effaScr.Create_Effect("FD_1",transform.position);
				effaScr.Create_Effect("GD_1",transform.position);
				GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
				Destroy(gameObject);
			}
			if(name == "BBBolt"){
				effaScr.Create_Effect("S2",transform.position);
				effaScr.Create_Effect("BR_B",transform.position);
				effaScr.Create_Effect("FD_1",transform.position);
				effaScr.Create_Effect("GD_1",transform.position);
				effaScr.Create_Effect("DBlast_1",transform.position);
				GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
				Destroy(gameObject);
			}
			
		}
		//Bolt == Zombie ---------------------------------------------------
		
		if(other.tag == "Zomb"){
			// The hit sound plays whatever this object's tag is, including UsedBolt; the damage
			// handling below needs the Bolt tag.
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("zhit");
			
			if(tag == "Bolt"){
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("BD_A",transform.position);
				// Current health is stored as the name of the first child under ZHealth; for
				// example, a child named 12 gives health 12. A name that does not parse skips all
				// damage handling.
				string healthStr = other.transform.Find("ZHealth").transform.GetChild(0).transform.name;
				int health;
				
				if(Int32.TryParse(healthStr,out health)){
					
					if(name =="HGBolt"){
						gameObject.GetComponent<BoxCollider>().enabled = false;
						tag = "Untagged";
						gameObject.GetComponent<Bolt_scr>().enabled = false;
						// Destroy is deferred to the end of the frame, so the ReduceHealth call
						// after it still runs. Clearing the tag beforehand keeps the Bolt-only
						// checks from acting on this object again.
						Destroy(gameObject);
						GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(other.gameObject,health,6);
					}else if(name == "ABolt"){
						gameObject.GetComponent<BoxCollider>().enabled = false;
						tag = "Untagged";
						gameObject.GetComponent<Bolt_scr>().enabled = false;
						Destroy(gameObject);
						GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(other.gameObject,health,2);
					}else if(name == "SNBolt"){
						// SNBolt deals damage but stays alive and enabled, so one shot can damage
						// each zombie along its path.
						GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(other.gameObject,health,6);
					}else if(name == "RKTBolt"){
						gameObject.GetComponent<BoxCollider>().enabled = false;
						tag = "Untagged";
						gameObject.GetComponent<Bolt_scr>().enabled = false;
						
						Effects_Scr efScr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
						efScr.Create_Effect("S2",transform.position);
						efScr.Create_Effect("HLO_1",transform.position);
						efScr.Create_Effect("BR_A",transform.position);
						efScr.Create_Effect("FD_1",transform.position);
						efScr.Create_Effect("GD_1",transform.position);
						GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
						Destroy(gameObject);
					}
				}
				
			}
		}
		//Bolt == Gas ------------------------------------------------
		
		if(other.tag == "Gas"){
			// The gas object's collider is turned off so it cannot trigger again while both
			// objects wait for the end-of-frame destroy.
			other.GetComponent<BoxCollider>().enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.zero ;
			tag = "UsedBolt";
			gameObject.GetComponent<Bolt_scr>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			other.GetComponent<BoxCollider>().enabled = false;
			
			Effects_Scr efScr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
			efScr.Create_Effect("BR_B",transform.position);
			efScr.Create_Effect("FD_1",transform.position);
			efScr.Create_Effect("S2",transform.position);
			efScr.Create_Effect("HLO_1",transform.position);
			efScr.Create_Effect("DBlast_1",transform.position);
			efScr.Create_Effect("GD_1",transform.position);
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
		//Bolt == Ammo  -------------------------------------------
		
		if(other.tag == "WeapAmmo"){
			// Ammo pickups react to any bolt, whatever its tag.
			other.GetComponent<BoxCollider>().enabled = false;
			
			GameObject ammoLight = other.transform.Find("AmmoLight").gameObject;
			ammoLight.GetComponent<SpriteRenderer>().enabled = true;
			
			// Unparenting the light keeps it alive after the pickup is destroyed; it also gets a
			// random spin about z.
			ammoLight.transform.parent = null;
			ammoLight.transform.Rotate(0.0f,0.0f,UnityEngine.Random.Range(0.0f,360.0f));
			// The lifetime is ten current frame times divided by the time scale; for example,
			// deltaTime 0.02 at timeScale 0.5 gives 0.02*10/0.5 = 0.4 seconds.
			Destroy(ammoLight,(10.0f * Time.deltaTime) / Time.timeScale);
			
			if(other.name == "GrenadeAmmo"){
				Destroy(other.gameObject);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>().Grenade_Add();
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1",transform.position);
				Destroy(gameObject);
			}else if(other.name == "AssaultAmmo"){
				Destroy(other.gameObject);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("AssaultWeap",true);
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1",transform.position);
				Destroy(gameObject);
			}else if(other.name == "SniperAmmo"){
				Destroy(other.gameObject);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("SniperWeap",true);
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1",transform.position);
				Destroy(gameObject);
			}else if(other.name == "RocketAmmo"){
				Destroy(other.gameObject);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("RocketWeap",true);
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S2",transform.position);
				GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
				Destroy(gameObject);
			}else if(other.name == "BigboyAmmo"){
				Destroy(other.gameObject);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GameObject.Find("LevelManager").GetComponent<AmmoManager_Scr>().Ammo_Add("BigboyWeap",true);
				GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1",transform.position);
				Destroy(gameObject);
			}else{
				Destroy(gameObject);
			}
			
		}
	}
	
}
