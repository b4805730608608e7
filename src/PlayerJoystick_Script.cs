/*
 * Drives the player from two on-screen touch sticks: the move stick pushes the player's rigidbody,
 * and the aim stick turns the player and fires the weapon named by anim_Scr.nowWeap. Each frame
 * Update tests every touch against both handles, moves the hit handle under the finger and calls
 * MovePlayerAction or RotPlayerAction. A shot goes ReadyFire, then FireGun, then ResetFire, and
 * the firing flag lets at most one shot be pending; the ammo counts live here and FireGun spends
 * them. Deactivate_Joysticks and Activate_Joysticks hide or restore both sticks together with the
 * inventory buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// MOVEMENT JoyStick
// AIM MOVEMENT WITH rot_Joystick. AND MOVE WITH move_Joystick

public class PlayerJoystick_Script : MonoBehaviour {

	//......OBJECTS VARS........
	private float t_Scale;
	private GameObject levelManager;
	private Effects_Scr eff_Scr;
	private Anim_Scr anim_Scr;
	private AmmoManager_Scr ammoManager_Scr;

	//MOVE HANDLE VARS
	private GameObject moveFrame;
	private GameObject moveHandle;
	private Vector2 moveHandleOriginalPosition;
	[Header("MOVING BOOL")]
	public bool isMoving;

	//ROT (Rot_Joystick) HANDLE VARS.... it handles the rotation direction/Aim
	private GameObject rotFrame;
	private GameObject rotHandle;
	private Vector2 rotHandleOriginalPosition;
	[Header("ROTATING BOOL")]
	public bool isRotating;

	[HideInInspector]
	public Vector3 playerPosition;
	[HideInInspector]
	public Quaternion playerRotation;
	private GameObject rotBlock;

	private float screenHeight;
	private float screenWidth;
	[Header("SCREEN TOUCH COUNT")]
	public int ScreenTouchCount;

	//PLAYER_ROTATION
    [Space(10)]
    [Range(0, 50)]
	public float rotateSpeed;   
	/// <summary>
	/// Index into the current touches of the finger on the move stick; 0 when idle.
	/// </summary>
	private int move_TouchIndex;
	private int rot_TouchIndex;

	private Vector3 HidePos;
	private AudioEffects_Scr audioEffects_Scr;

	private bool firing;
	// The weapon in hand when the pending shot was readied.
	private string firedWeap;
    /// <summary>
    /// bullSpd is overwritten per weapon in FireGun before use. bullWait is a frame count: FireGun
    /// multiplies it by Time.deltaTime, so 5 at 60 fps schedules ResetFire about 0.083 s later.
    /// </summary>
    public float bullWait, bullSpd;

	/// <summary>
	/// Ammo is counted here; Awake fills each from its max and FireGun takes one per shot, handgun
	/// excepted.
	/// </summary>
	public int ammo_Rocket_Max, ammo_Sniper_Max, ammo_Assault_Max, ammo_Bigboy_Max;

	public int ammo_Rocket, ammo_Sniper, ammo_Assault, ammo_Bigboy;

	private void Awake() {

		// Captured once; the force and delay formulas divide by it, so they use the time scale in
		// effect when this Awake runs.
		t_Scale = Time.timeScale;

		levelManager = GameObject.Find("LevelManager");
		eff_Scr = levelManager.GetComponent<Effects_Scr>();
		anim_Scr = levelManager.GetComponent<Anim_Scr>();
		ammoManager_Scr = levelManager.GetComponent<AmmoManager_Scr>();
		//MOVING JOYSTICK
		moveFrame = GameObject.Find("MoveFrame");
		moveHandle = GameObject.Find("MoveHandle");
		// The handle's rest point is the frame's position. It is stored as Vector2, so z is
		// dropped and becomes 0 when written back to a Vector3 position.
		moveHandleOriginalPosition = moveFrame.transform.position;
		//move Bool
		isMoving = false;
		//ROT JOYSTICK
		rotFrame = GameObject.Find("RotFrame");
		rotHandle = GameObject.Find("RotHandle");
		rotHandleOriginalPosition = rotFrame.transform.position;
		//rot Bool
		isRotating = false;
		//....
		playerPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		playerRotation = Quaternion.identity;
		rotBlock = GameObject.Find("RotBlock");
		//screen dimensions
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		//screen touch count 
		ScreenTouchCount = 0;
		//setup up player rotation speed (between (0-50))% 
		rotateSpeed = 10f;

		move_TouchIndex = 0;

		rot_TouchIndex = 0;

		HidePos = GameObject.Find("Hide_Pos").transform.position;

		audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();

		firing = false;
        bullWait = 5f;
        bullSpd = 20f;

		ammo_Rocket_Max = 10;
		ammo_Sniper_Max = 20;
		ammo_Assault_Max = 50;
		ammo_Bigboy_Max = 10;

		ammo_Rocket = ammo_Rocket_Max;
		ammo_Sniper = ammo_Sniper_Max;
		ammo_Assault = ammo_Assault_Max;
		ammo_Bigboy = ammo_Bigboy_Max;

		GameObject.Find("TutorialFrame").GetComponent<Tutorial_Scr>().ShowTutorial();
	}

	void Update () {

		//control Player movement with touch
		if (Input.touchCount > 0) {
			// Each touch is tested against both handles separately. Because the hit handle is
			// re-centred under the finger, the hit test keeps matching while the finger drags.
			for (int i = 0; i < Input.touchCount; i++) {
				//-----------------------------------------MOVING TOUCH START

				if (moveHandle.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)) {
					// Began, Stationary and Moved drive the stick, Ended releases it; Canceled
					// matches neither.
					if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {

						//move Joystick position
						move_TouchIndex = i;
						isMoving = true;
						// Dividing by the screen size captured in Awake gives viewport
						// coordinates: a touch at (960, 540) on 1920×1080 puts the handle at (0.5,
						// 0.5), with z set to 1.
						moveHandle.transform.position = new Vector3 (Input.GetTouch(move_TouchIndex).position.x / screenWidth, Input.GetTouch(move_TouchIndex).position.y / screenHeight, 1);
						MovePlayerAction(isMoving, move_TouchIndex);
					} else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
						ResetMoving();						
					}
				}
				//-----------------------------------------MOVING TOUCH END

				//-----------------------------------------ROTATING TOUCH START
				if (rotHandle.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)) {
					if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {

						//move Joystick position
						rot_TouchIndex = i;
						isRotating = true;
						rotHandle.transform.position = new Vector3 (Input.GetTouch(rot_TouchIndex).position.x / screenWidth, Input.GetTouch(rot_TouchIndex).position.y / screenHeight, 1);

						RotPlayerAction(isRotating, rot_TouchIndex);
						
						// Handgun and assault fire repeatedly while the stick is held, each shot
						// gated by firing. Sniper and rocket only start their aim ray here and
						// fire on release.
						if (anim_Scr.nowWeap != string.Empty) {
							if(anim_Scr.nowWeap == "HGWeap") {
								ReadyFire();
								GameObject.Find(anim_Scr.nowWeap).GetComponent<HG_Scr>().Ray_State("StartRay");
							} else if(anim_Scr.nowWeap == "AssaultWeap") {
								if(ammo_Assault > 0) {
									ReadyFire();
								}								
							} else if(anim_Scr.nowWeap == "BigboyWeap") {
								if(ammo_Bigboy > 0) {
								}								
							} else if(anim_Scr.nowWeap == "SniperWeap") {
								if(ammo_Sniper > 0) {
									GameObject.Find(anim_Scr.nowWeap).GetComponent<Sniper_Scr>().Ray_State("StartRay");
								}
								
							} else if(anim_Scr.nowWeap == "RocketWeap") {
								if(ammo_Rocket > 0) {
									GameObject.Find(anim_Scr.nowWeap).GetComponent<Rocket_Scr>().Ray_State("StartRay");
								}
								
							}
						}
					} else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
						// On release, bigboy, sniper and rocket fire one shot if they have ammo,
						// and the handgun, sniper and rocket rays are stopped.
						if(anim_Scr.nowWeap == "HGWeap") {
							GameObject.Find(anim_Scr.nowWeap).GetComponent<HG_Scr>().Ray_State("StopRay");	
						} else if(anim_Scr.nowWeap == "BigboyWeap") {
							if(ammo_Bigboy > 0) {
								ReadyFire();
							}
						} else if(anim_Scr.nowWeap == "SniperWeap") {
							if(ammo_Sniper > 0) {
								ReadyFire();
							}
							GameObject.Find(anim_Scr.nowWeap).GetComponent<Sniper_Scr>().Ray_State("StopRay");
						} else if(anim_Scr.nowWeap == "RocketWeap") {
							if(ammo_Rocket > 0) {
								ReadyFire();
							}							
							GameObject.Find(anim_Scr.nowWeap).GetComponent<Rocket_Scr>().Ray_State("StopRay");
						}
						// Cancels a pending ResetRotate_Wait so only the latest release schedules
						// the reset. FireGun and ResetFire calls scheduled with Invoke are not
						// coroutines and keep running.
						StopAllCoroutines();
						StartCoroutine(ResetRotate_Wait());
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits five frames' worth of time at the current frame rate, about 0.083 s at 60 fps. Until
	/// then isRotating stays true, so MovePlayerAction keeps steering through rotBlock rather than
	/// turning the player.
	/// </summary>
	IEnumerator ResetRotate_Wait() {
		yield return new WaitForSeconds(5f * Time.deltaTime);
		ResetRotating();
	}

	/// <summary>
	/// Resets both sticks, hides them at HidePos and hides the inventory buttons.
	/// Activate_Joysticks shows them again.
	/// </summary>
	public void Deactivate_Joysticks()
	{
		//reset joysticks, while the handles still show where they were pushed
		ResetMoving();
		ResetRotating();

		//Moving-Joystick
		moveFrame.SetActive(false);
		moveHandle.SetActive(false);

		moveFrame.transform.position = HidePos;
		moveHandle.transform.position = HidePos;

		//Rotating-Joystick
		rotFrame.SetActive(false);
		rotHandle.SetActive(false);

		rotFrame.transform.position = HidePos;
		rotHandle.transform.position = HidePos;

		// Looked up on each call. Each button is null-checked except detonBtn, which is toggled
		// only when a Dynamite-tagged object exists, and itemsScroll, which follows itemsButtons.
		PlayerInv_Scr playerInv_Scr = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();

		if(playerInv_Scr.grenadeBtn != null)
			playerInv_Scr.grenadeBtn.SetActive(false);

		if(GameObject.FindWithTag("Dynamite") != null)
			playerInv_Scr.detonBtn.SetActive(false);

		if(playerInv_Scr.weapSwitches != null)
			playerInv_Scr.weapSwitches.SetActive(false);

		if(playerInv_Scr.itemsButtons != null) {
			playerInv_Scr.itemsButtons.SetActive(false);
			playerInv_Scr.itemsScroll.SetActive(false);
		}

		if(playerInv_Scr.startFightBtn != null)
			playerInv_Scr.startFightBtn.SetActive(false);
	}	
	/// <summary>
	/// Mirrors Deactivate_Joysticks: frames and handles return to the positions recorded in Awake,
	/// which is also where ResetMoving and ResetRotating put the handles.
	/// </summary>
	public void Activate_Joysticks()
	{
		PlayerInv_Scr playerInv_Scr = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();

		//Moving-Joystick
		moveFrame.SetActive(true);
		moveHandle.SetActive(true);

		moveFrame.transform.position = moveHandleOriginalPosition;
		moveHandle.transform.position = moveHandleOriginalPosition;

		//Rotating-Joystick
		rotFrame.SetActive(true);
		rotHandle.SetActive(true);

		rotFrame.transform.position = rotHandleOriginalPosition;
		rotHandle.transform.position = rotHandleOriginalPosition;

		if(playerInv_Scr.grenadeBtn != null)
			playerInv_Scr.grenadeBtn.SetActive(true);

		if(GameObject.FindWithTag("Dynamite") != null)
			playerInv_Scr.detonBtn.SetActive(true);

		if(playerInv_Scr.weapSwitches != null)
			playerInv_Scr.weapSwitches.SetActive(true);

		if(playerInv_Scr.itemsButtons != null) {
			playerInv_Scr.itemsButtons.SetActive(true);
			playerInv_Scr.itemsScroll.SetActive(true);
		}

		if(playerInv_Scr.startFightBtn != null)
			playerInv_Scr.startFightBtn.SetActive(true);
	}

	public void ResetMoving()
	{
		move_TouchIndex = 0;
		isMoving = false;
		// Only when the handle is off its frame, meaning the stick was in use, is it snapped back
		// and the player's velocity zeroed; otherwise only the flags reset.
		if (moveHandle.transform.position != moveFrame.transform.position) {
			moveHandle.transform.position = moveHandleOriginalPosition;
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	public void ResetRotating()
	{
		isRotating = false;
		//Rot_Joystick
		rot_TouchIndex = 0;
		if (rotHandle.transform.position != rotFrame.transform.position) {
			rotHandle.transform.position = rotHandleOriginalPosition;
		}
	}

	private void MovePlayerAction(bool isMov, int move_i)
	{

		// Force is 200 × Time.deltaTime / t_Scale per frame, about 3.3 at 60 fps and scale 1,
		// applied with the default force mode.
		float forceValue = 200.0f;

		Vector2 relative = moveHandle.transform.position - moveFrame.transform.position;
		// Atan2(x, y) measures clockwise from straight up: pushing up gives 0°, right 90°. Adding
		// the camera yaw makes the stick camera-relative, so with yaw 45 a push to the right faces
		// 135°.
		float angle = Mathf.Atan2(relative.x, relative.y);

		// Not aiming: force goes along the player's facing before this frame's turn, then the
		// player turns to the stick. Aiming: rotBlock takes the stick direction and carries the
		// force, so the player keeps its aim.
		if (isRotating == false) {
			this.GetComponent<Rigidbody>().AddForce(this.transform.forward * forceValue * Time.deltaTime / t_Scale);

			GameObject Maincamera = GameObject.Find("MainCamera");
			Vector3 camAngles = Maincamera.transform.eulerAngles;
			Quaternion quatRot = Quaternion.Euler(0, (angle * Mathf.Rad2Deg) + camAngles.y, 0);
			this.transform.rotation = quatRot;

			anim_Scr.MoveLegs(this.transform.Find("Hip"));
		} else if (isRotating == true) {
			GameObject Maincamera = GameObject.Find("MainCamera");
			Vector3 camAngles = Maincamera.transform.eulerAngles;
			Quaternion quatRot = Quaternion.Euler(0, (angle * Mathf.Rad2Deg) + camAngles.y, 0);
			rotBlock.transform.rotation = quatRot;

			this.GetComponent<Rigidbody>().AddForce(rotBlock.transform.forward * forceValue * Time.deltaTime / t_Scale);
			anim_Scr.MoveLegs(this.transform.Find("Hip"));
		}
	}

	private void RotPlayerAction(bool isRot, int rot_i)
	{
		if (rot_i >= 0) {
			Vector2 relative = rotHandle.transform.position - rotFrame.transform.position;
			float angle = Mathf.Atan2(relative.x, relative.y);

			GameObject Maincamera = GameObject.Find("MainCamera");
			Vector3 camAngles = Maincamera.transform.eulerAngles;
			Quaternion quatRot = Quaternion.Euler(0, (angle * Mathf.Rad2Deg) + camAngles.y, 0);
			// Quaternion.Lerp clamps its factor to 1, so 150 × deltaTime snaps the turn below 150
			// fps (2.5 at 60 fps) and only eases it above that, e.g. 0.5 at 300 fps.
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, quatRot, (150f * Time.deltaTime) / t_Scale);

		}
	}

	/// <summary>
	/// firing gates every shot. It is cleared by ResetFire, which FireGun schedules, or by FireGun
	/// itself when the weapon was switched away.
	/// </summary>
	private void ReadyFire() {
        if(firing == false) {
            firing = true;
            firedWeap = anim_Scr.nowWeap;

			// Rocket, bigboy and sniper fire at once. Assault and handgun wait 3 and 30 frames'
			// worth of time (0.05 s and 0.5 s at 60 fps), which together with the hold-to-fire
			// loop in Update and the bullWait reset sets their firing interval.
			if(anim_Scr.nowWeap == "RocketWeap") {
                FireGun();
            } else if(anim_Scr.nowWeap == "BigboyWeap") {
                FireGun();
            } else if(anim_Scr.nowWeap == "SniperWeap") {
                FireGun();
            } else if(anim_Scr.nowWeap == "AssaultWeap") {
                Invoke("FireGun", 3f * Time.deltaTime / t_Scale);
            } else if(anim_Scr.nowWeap == "HGWeap") {
                Invoke("FireGun", 30f * Time.deltaTime / t_Scale);
            }

		}		    
	}
	
	private void FireGun() {
        // A shot readied for a weapon that has since been switched away is dropped.
        if(anim_Scr.nowWeap != firedWeap) { firing = false; return; }
        // The shot is a clone of the weapon's Bolt child, found by the weapon name; each branch
        // below sets its name, ammo, visuals, speed, sound and lifetime.
        Transform trans = GameObject.Find(anim_Scr.nowWeap).transform;
		GameObject gBolt = trans.Find("Bolt").gameObject;
		GameObject gBullet = Instantiate(gBolt);
		string w_Name = anim_Scr.nowWeap;
		
        
        if(w_Name == "RocketWeap") {
            ammo_Rocket -= 1;
            gBullet.name = "RKTBolt";
            gBullet.transform.Find("BHalo").GetComponent<Behaviour>().enabled = true;
            gBullet.transform.Find("BGlow").GetComponent<MeshRenderer>().enabled = true;
            bullSpd = 20f;
			audioEffects_Scr.PlayEffect("Rocket");
			eff_Scr.Create_Effect("S1", transform.position);
			eff_Scr.Create_Effect("Blast1", transform.position);
            // Lifetimes are frame counts times deltaTime over the current time scale: at 60 fps
            // rocket 1.67 s, sniper and assault 0.83 s, handgun 0.33 s.
            Destroy(gBullet, 100 * Time.deltaTime / Time.timeScale);
        } else if(w_Name == "BigboyWeap") {
            ammo_Bigboy -= 1;
            gBullet.transform.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
            gBullet.name = "BBBolt";
            gBullet.transform.localScale *= 2;
            bullSpd = 580;
			audioEffects_Scr.PlayEffect("Gun");
			eff_Scr.Create_Effect("S1", transform.position);
        } else if(w_Name == "SniperWeap") {
            ammo_Sniper -= 1;
            gBullet.transform.GetComponent<SpriteRenderer>().enabled = true;
            gBullet.name = "SNBolt";
            gBullet.transform.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
            bullSpd = 50f;
			audioEffects_Scr.PlayEffect("Sniper");
			eff_Scr.Create_Effect("S1", gBullet.transform.position);
            Destroy(gBullet, 50 * Time.deltaTime / Time.timeScale);
        } else if(w_Name == "AssaultWeap") {
            ammo_Assault -= 1;
            gBullet.transform.GetComponent<SpriteRenderer>().enabled = true;
            gBullet.name = "ABolt";
            bullSpd = 20f;
			audioEffects_Scr.PlayEffect("Assault");
            Destroy(gBullet, 50 * Time.deltaTime / Time.timeScale);
        } else if(w_Name == "HGWeap") {
            gBullet.transform.GetComponent<SpriteRenderer>().enabled = true;
            gBullet.name = "HGBolt";
            bullSpd = 20f;
			audioEffects_Scr.PlayEffect("Gun");
			Destroy(gBullet, 20 * Time.deltaTime / Time.timeScale);
        }
        
		//Create  bullet.....

		if(w_Name == "RocketWeap" || w_Name == "SniperWeap" || w_Name == "AssaultWeap" || w_Name == "HGWeap") {
			// Straight-flying bolts: no gravity, light mass, pushed along the player's facing, and
			// the gun flash stays lit until ResetFire.
			gBullet.tag = "Bolt";
			gBullet.GetComponent<BoxCollider>().enabled = true;

			Transform tSource = gBolt.transform;
			gBullet.transform.SetPositionAndRotation(tSource.position, tSource.rotation);
			Rigidbody rig = gBullet.AddComponent<Rigidbody>();
			rig.useGravity = false;
			rig.mass = 0.02f;
			// With the default force mode over one 0.02 s physics step, Δv = bullSpd × 0.02 / 0.02 =
			// bullSpd units/s (20, or 50 for the sniper) along the player's facing.
			rig.AddForce(transform.forward * bullSpd);

			gBullet.GetComponent<Bolt_scr>().enabled = true;
			Invoke("ResetFire", bullWait * Time.deltaTime / t_Scale);
			GunFlash(true);
		}else if(w_Name == "BigboyWeap") {
			// Bigboy marks a target with a clone of BBTClone placed at BBTarg, living 150 frames'
			// time (2.5 s at 60 fps).
			Transform targTrans = GameObject.Find("BBTarg").transform;
			GameObject targObj = Instantiate(GameObject.Find("BBTClone"));	

			targObj.transform.SetPositionAndRotation(targTrans.position, targTrans.rotation);
			targObj.GetComponent<SpriteRenderer>().enabled = true;
			Destroy(targObj, 150 * Time.deltaTime / Time.timeScale);

			gBullet.tag = "Bolt";
			gBullet.GetComponent<BoxCollider>().enabled = true;
			Transform tSource = gBolt.transform;
			gBullet.transform.SetPositionAndRotation(tSource.position, tSource.rotation);
			// The bigboy shell uses gravity and mass 1, pushed along its own forward: over one
			// 0.02 s step Δv = 580 × 0.02 / 1 = 11.6 units/s. No gun flash is lit for it.
			Rigidbody rig = gBullet.AddComponent<Rigidbody>();
			rig.useGravity = true;
			rig.mass = 1f;
			rig.AddForce(gBullet.transform.forward * bullSpd);

			gBullet.GetComponent<Bolt_scr>().enabled = true;
			Invoke("ResetFire", bullWait * Time.deltaTime / t_Scale);
		}
		// Refreshes the ammo display for every weapon, the handgun included.
		ammoManager_Scr.Show_RemainAmmo(w_Name);
	}

	
	/// <summary>
	/// Reopens the firing gate and turns the flash off, whether or not it was lit.
	/// </summary>
	private void ResetFire() {
		firing = false;
		GunFlash(false);
	}

	private void GunFlash(bool _state) {

		GameObject gFlash = anim_Scr.gFlash;

		// The flash object must have at least three children; GetChild throws otherwise.
		MeshRenderer first = gFlash.transform.GetChild(0).GetComponent<MeshRenderer>();
		MeshRenderer second = gFlash.transform.GetChild(1).GetComponent<MeshRenderer>();
		MeshRenderer third = gFlash.transform.GetChild(2).GetComponent<MeshRenderer>();		
		if(_state == true) {
			first.enabled = true;
			second.enabled = true;
			third.enabled = true;
		} else if(_state == false) {
			first.enabled = false;
			second.enabled = false;
			third.enabled = false;
		}

	}
}
