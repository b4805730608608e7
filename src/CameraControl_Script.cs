/*
 * Moves the main camera around the player from the touchBtn string set by the camera buttons:
 * field-of-view zoom between 10 and 29, orbiting the player, and rising or sinking within a height
 * band, all on unscaled time so it works while paused. distanceToPlayer holds the player-to-camera
 * offset, which LateUpdate reapplies while the player moves.
 */
using UnityEngine;

public class CameraControl_Script : MonoBehaviour {

	public float t_Scale;
	public GameObject player;
	public Vector3 distanceToPlayer;
	
	GameObject zoomIn;
	GameObject zoomOut;
	
	float zoom_In_Max;
	float zoom_Out_Max;
	float zoom_Spd;
	float rotateSpd;
	public GameObject camButtons;
	public GameObject pauseButton;
	
	Vector3 StartPos;
	Vector3 HidePos;
	AudioEffects_Scr audioEffects_Scr;
	
	public string touchBtn;
	public GameObject gears;
	
	void Awake () {
		t_Scale = 1f;
		player = GameObject.FindWithTag ("Player");
		distanceToPlayer = player.transform.position - transform.position;
	}

	void Start () {
		zoomIn = GameObject.Find ("ZoomIn");
		zoomOut = GameObject.Find ("ZoomOut");
		
		zoom_In_Max = 10f;
		zoom_Out_Max = 29f;
		zoom_Spd = 20f;
		rotateSpd = 60f;

		camButtons = GameObject.Find ("CamButtons");
		pauseButton = GameObject.Find ("PauseBtn");
		
		StartPos = camButtons.transform.position;
		HidePos = GameObject.Find ("Hide_Pos").transform.position;
		
		audioEffects_Scr = GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>();

		touchBtn = string.Empty;
		gears = GameObject.Find ("Gears");
		gears.SetActive(false);
		
		SetUpCam_AtStart();
	}
	
	public void SetUpCam_AtStart(){
		// Restores a saved player position first, so the offset below is measured from where the
		// player will actually be.
		if(PlayerPrefs.HasKey("plp")){ player.transform.position = PlayerPrefsX.GetVector3("plp"); }
		// Unparented so the camera's world position no longer moves with a parent; following is
		// done only through distanceToPlayer.
		transform.parent = null;
		distanceToPlayer = player.transform.position - transform.position;
		GetComponent<Camera>().fieldOfView = zoom_Out_Max;
		LookAtPlayer();
	}
	
	void Update () {
	
		if(touchBtn != string.Empty){ 
		GameObject.Find("Player").GetComponent<PlayerJoystick_Script>().Deactivate_Joysticks();
		
		if(touchBtn == "In"){
	
			if(GetComponent<Camera>().fieldOfView > zoom_In_Max){ 
				// At 20 degrees per second and 60 fps, each frame removes about 0.33; the check
				// comes before the step, so the view can end slightly past the 10 limit.
				GetComponent<Camera>().fieldOfView -= (zoom_Spd * Time.unscaledDeltaTime) / t_Scale;
				LookAtPlayer();
				RotateGears();
			}
			
		}else if(touchBtn == "Out"){
			
			if(GetComponent<Camera>().fieldOfView < zoom_Out_Max){ 
				GetComponent<Camera>().fieldOfView += (zoom_Spd * Time.unscaledDeltaTime) / t_Scale;
				LookAtPlayer();
				RotateGears();
			}
			
		}else if(touchBtn == "Left"){
		
			transform.RotateAround (player.transform.position, Vector3.up, (rotateSpd * Time.unscaledDeltaTime) / t_Scale);
			LookAtPlayer();
			RotateGears();
			
		}else if(touchBtn == "Right"){
		
			transform.RotateAround (player.transform.position, Vector3.down, (rotateSpd * Time.unscaledDeltaTime) / t_Scale);
			LookAtPlayer();
			RotateGears();

		}else if(touchBtn == "Up"){
			
			// Keeps world height between about -1653 and -1640; Translate defaults to local space,
			// so the motion follows the camera's own up axis.
			if(transform.position.y < -1640){
				transform.Translate (Vector3.up * (rotateSpd * Time.unscaledDeltaTime) / t_Scale);
				LookAtPlayer();
				RotateGears();
			}

		}else if(touchBtn == "Down"){

			if(transform.position.y > -1653){
			transform.Translate (Vector3.down * (rotateSpd * Time.unscaledDeltaTime) / t_Scale);
			LookAtPlayer();
			RotateGears();
			}

		}
		
		PlayRotateAudio();
		
		}else if(touchBtn == string.Empty && gears.activeSelf){
		    // Runs once per release, because the gears are hidden here; the new offset is taken so
		    // LateUpdate keeps the camera where the buttons left it.
		    gears.SetActive(false);
		    distanceToPlayer = player.transform.position - transform.position;
            transform.position = player.transform.position - distanceToPlayer;
            LookAtPlayer();
		}
	}
	
	void RotateGears(){
	    
	    // The first call only shows the gears; rotation at 500 degrees per second starts from the
	    // next call.
	    if(!gears.activeSelf){ gears.SetActive(true); }else{
	    float rotSpd = 500f;
		gears.transform.Rotate(0, 0, -rotSpd * Time.unscaledDeltaTime);
	    }
	}
	
	void PlayRotateAudio(){
		// Only starts the sound when nothing is playing, so holding a button doesn't restart it
		// each frame.
		if(!audioEffects_Scr.isPlayingAudio()){ audioEffects_Scr.PlayEffect("CameraRotate"); }
	}
	
	void LateUpdate () {
	
		if(player.GetComponent<PlayerJoystick_Script>().isMoving){ 
		
			transform.position = player.transform.position - distanceToPlayer;
			LookAtPlayer();
		
		}
	}
	
	public void LookAtPlayer(){
		transform.LookAt(player.transform);
	}
	
	public void Activate_Deactivate_CamButtons(string _state){
		
		if(_state == "Hide"){
			distanceToPlayer = player.transform.position - transform.position;
			camButtons.transform.position = HidePos;
			camButtons.SetActive(false);
		}else if(_state == "Show"){
			camButtons.transform.position = StartPos;
			camButtons.SetActive(true);
		}
	}
	
	public void Deactivate_Zoom(){
		
		zoomIn.SetActive(false);
		zoomOut.SetActive(false);
	}
	
	public void Activate_Zoom(){
		
		zoomIn.SetActive(true);
		zoomOut.SetActive(true);
	}

}
