/*
 * Controls one marine that chases a random Zomb-tagged object, fires bolts, sometimes lobs a
 * grenade and is blown apart when a Zomb touches it. Marine_Start must be called to set it up; it
 * caches the time scale and starts three repeating invokes through Get_NewTarget. Search moves the
 * marine each step and picks a new target once the current one is gone. Its timers are counted in
 * frames of the current frame time. OnTriggerEnter cancels the invokes and plays the death effects
 * once.
 */
using UnityEngine;

public class Marine_Scr : MonoBehaviour {
	
	float t_scale;
	AudioEffects_Scr audioEffects_Scr;

	Transform targ;
	Transform hipTrans;
	
	Vector3 startPos;

	float maxSpd;
	float spd;
	
	public void Marine_Start() {

		// This value is cached once, so later changes to Time.timeScale don't reach the delays
		// computed from it.
		t_scale = Time.timeScale;
		audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
		
		targ = null;

		hipTrans = transform.Find("Hip").transform;
		
		startPos = transform.position;
		
		maxSpd = 2.0f;
		spd = maxSpd;
		
		Get_NewTarget();
	}

	void MakeTacicalChoice() {
		
		// Integer Range excludes 100, giving 0 to 99; only 6 to 9 pass, a 4% chance per call.
		int tacChoice = Random.Range(0, 100);
		
		//throwing a grenade
		if(tacChoice > 5 && tacChoice < 10) {

			GameObject grenade = Instantiate(GameObject.Find("Item_Grenade"));
			grenade.transform.position = transform.position;
			grenade.transform.position += grenade.transform.up * 2;
			grenade.transform.LookAt(targ);
			float gAng = Random.Range(70f, 80f); 
			// Subtracting from the x angle pitches the grenade 70 to 80 degrees upward from its
			// aim at the target.
			Quaternion gQuad = Quaternion.Euler(grenade.transform.eulerAngles.x - gAng, grenade.transform.eulerAngles.y, grenade.transform.eulerAngles.z);
			grenade.transform.rotation = gQuad;
			grenade.name = "Grenade";
			grenade.GetComponent<Rigidbody>().useGravity = true;

			float throwForce = Random.Range(500f, 1000f);
			// Force and torque go along the marine's own facing, which LookAt in Search points at
			// the target.
			grenade.GetComponent<Rigidbody>().AddForce(transform.forward * throwForce);
			grenade.GetComponent<Rigidbody>().AddTorque(transform.forward * 200); 
			grenade.GetComponent<Grenade_Scr>().Start_CountDown();
		}
	}
	
	void Search() {
	
		//Cheking for destroyed target
		if(targ != null) {
		
			transform.LookAt(targ);
			// The destination keeps the starting height, so the marine moves only across the
			// ground plane.
			Vector3 destin = new Vector3(targ.position.x, startPos.y, targ.position.z);
			transform.position = Vector3.MoveTowards(transform.position, destin, spd * Time.deltaTime / t_scale);
			MoveLegs();
			
			Ray ray = new Ray(transform.position, transform.forward);
			RaycastHit hit;
			float distance = 20.0f;
		
			if(Physics.Raycast(ray, out hit, distance)) {
				if(hit.collider.tag == "Zomb") {
					targ = hit.collider.gameObject.transform;
					// A negative max step makes MoveTowards push away, so the marine backs off
					// while a Zomb is within 20 units ahead; a hit on anything else keeps the
					// current speed.
					spd = -maxSpd;
				}
			}else {
				spd = maxSpd;
			}
		}
		//restart if Targ = null
		else {
		
			// The target is null once destroyed; picking a new one restarts all three timers.
			CancelInvoke();
			Get_NewTarget();
		}
	}
	
	void Get_NewTarget() {
		
		CancelInvoke();
		targ = null;
		GameObject[] zombs = GameObject.FindGameObjectsWithTag("Zomb");
		if(zombs.Length > 0) { targ = zombs[Random.Range(0, zombs.Length)].transform; }
		// Search steps about every frame; a shot every 20 frames and a grenade choice every 50.
		InvokeRepeating("Search", Time.deltaTime / t_scale, Time.deltaTime / t_scale);
		InvokeRepeating("Fire", 20 * Time.deltaTime / t_scale, 20 * Time.deltaTime / t_scale);
		InvokeRepeating("MakeTacicalChoice", 50 * Time.deltaTime / t_scale, 50 * Time.deltaTime / t_scale);
	}
	
	void Fire() {
		
		// The child Bolt is a disabled template; each clone gets its script and sprite turned on.
		GameObject origBolt = transform.Find("Bolt").gameObject;
		GameObject boltInst = Instantiate(origBolt);
		boltInst.name = "Destroy";
		boltInst.tag = "Bolt";
		
		Transform boltTrans = origBolt.transform;
		boltInst.transform.SetPositionAndRotation(boltTrans.position, boltTrans.rotation);
		// The clone keeps its world pose under RigidObj, so the shot stops following the marine.
		boltInst.transform.SetParent(GameObject.Find("RigidObj").transform, true);
		boltInst.GetComponent<Bolt_scr>().enabled = true;
		boltInst.transform.GetComponent<SpriteRenderer>().enabled = true;
		audioEffects_Scr.PlayEffect("Gun");
	}
	
	public void MoveLegs() {
	
		Vector3 hipPos = hipTrans.localPosition;
		Transform leg1 = hipTrans.GetChild(0).transform;
		Transform leg2 = hipTrans.GetChild(1).transform;
		Vector3 leg1Pos = leg1.localPosition;
		float legDist = 0.07f;
		float speed = 1.5f;
		
		// The first leg's name stores the step phase: Leg1 moves it forward until 0.07 in front of
		// the hip, Leg2 moves it back until 0.07 behind, and the other leg moves opposite.
		if(leg1.name == "Leg1") {
		
			if(leg1Pos.z < hipPos.z + legDist) {
			
				leg1.Translate(Vector3.forward * speed * Time.deltaTime);
				leg2.Translate(Vector3.back * speed * Time.deltaTime);
			}
			
			if(leg1Pos.z >= hipPos.z + legDist) {			
				leg1.name = "Leg2";
			}
		
		}else if(leg1.name == "Leg2") {
		
			if(leg1Pos.z > hipPos.z - legDist) {
			
				leg1.Translate(Vector3.back * speed * Time.deltaTime);
				leg2.Translate(Vector3.forward * speed * Time.deltaTime);
			}
			
			if(leg1Pos.z <= hipPos.z - legDist) {			
				leg1.name = "Leg1";
			}
		
		}
	}
	
	void OnTriggerEnter(Collider oth) {
		
		// Turning off isTrigger right after this check makes the block run only once per marine.
		if(oth.gameObject.tag == "Zomb" && GetComponent<BoxCollider>().isTrigger) {
			
			gameObject.GetComponent<BoxCollider>().isTrigger = false;
			CancelInvoke();
			GetComponent<Rigidbody>().useGravity = true;
			transform.GetComponent<Rigidbody>().AddForce(Vector3.up * 800);
			transform.GetComponent<Rigidbody>().AddTorque(transform.right * 200); 
			GetComponent<Marine_Scr>().enabled = false;
			if(transform.Find("Shad") != null) {
				Destroy(transform.Find("Shad").gameObject);
			}
			
			//placing the explosion
			GameObject bRadius = Instantiate(GameObject.Find("BlastRadiusB"));
			bRadius.transform.position = transform.position;
			bRadius.transform.parent = GameObject.Find("RigidObj").transform;
			// Lifetimes below are counted in frames too: at 60 fps, 800 frames keep the body for
			// about 13 s.
			Destroy(bRadius, 10 * Time.deltaTime / t_scale);
			
			GameObject sPart = Instantiate(GameObject.Find("ExploSmoke"));
			sPart.transform.localScale = sPart.transform.localScale * 2;
			sPart.transform.position = transform.position;
			
			Destroy(sPart, 60 * Time.deltaTime / t_scale);
			
			GameObject dmSmoke = Instantiate(GameObject.Find("DamageSmoke"));
			dmSmoke.transform.position = transform.position;
			Destroy(dmSmoke, 500 * Time.deltaTime / t_scale);
			
			GameObject exploHalo = Instantiate(GameObject.Find("ExploHaloA"));
			exploHalo.transform.position = transform.position;
			Destroy(exploHalo, 20 * Time.deltaTime / t_scale);

			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
			
			GameObject bloodP = GameObject.Find("BloodPart");
			GameObject bPart = Instantiate(bloodP, transform.position, Quaternion.LookRotation(-transform.up));
			bPart.transform.SetParent(transform, true);
			Destroy(bPart, 100 * Time.deltaTime / t_scale);
			Destroy(gameObject, 800 * Time.deltaTime / t_scale);
		}
	}
}
