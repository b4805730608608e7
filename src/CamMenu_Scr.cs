/*
 * Drives the on-screen camera and pause buttons: presses write a direction into
 * CameraControl_Script.touchBtn and releases clear it. PauseGame toggles Time.timeScale between 0
 * and 1 along with the joysticks, the button sprite and the second camera, and closes any open
 * guide frame, after which GuideClose_Effect hides the three Gu_Clone images one per chained
 * Invoke.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CamMenu_Scr : MonoBehaviour {
	
	public Sprite pauseSprt;
	public Sprite playSprt;
	public GameObject pauseBtn;
	public Image pauseImage;
	CameraControl_Script camCont_Scr;
	
	public GameObject camSecond;
	
	void Start(){
		pauseBtn = GameObject.Find ("PauseBtn");
		pauseImage = pauseBtn.GetComponent<Image>();
		camCont_Scr = GameObject.Find ("MainCamera").GetComponent<CameraControl_Script>();
		camSecond = GameObject.Find ("CamSecond");
	}
	
	public void Cam_BtnsPressed(string _type){
		camCont_Scr.touchBtn = _type;
	}
	
	public void Cam_BtnsReleased(){
		camCont_Scr.touchBtn = string.Empty;
		
		if(EventSystem.current.IsActive() && Time.timeScale != 0){
			GameObject.Find("Player").GetComponent<PlayerJoystick_Script>().Activate_Joysticks();
		}
			
	}
	
	public void PauseGame(){

	Remove_Effects();
		
	    // Any scale other than 0, including a slow-motion value, counts as running and is set to
	    // 0.
	    if(Time.timeScale != 0){
		    
		    // GameObject.Find only returns active objects, so the second camera is toggled only
		    // while no active StartFight_Btn exists.
		    if(GameObject.Find("StartFight_Btn") == null){ camSecond.SetActive(true); }
		    
		    Time.timeScale = 0;
			GameObject.Find("Player").GetComponent<PlayerJoystick_Script>().Deactivate_Joysticks();
			pauseImage.sprite = playSprt;
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect ("Electro");
	    }else{
		    Time.timeScale = 1;
			GameObject.Find("Player").GetComponent<PlayerJoystick_Script>().Activate_Joysticks();
			pauseImage.sprite = pauseSprt;
			
			if(GameObject.Find("StartFight_Btn") == null){ camSecond.SetActive(false); }
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect ("Electro");
	    }
		
	    if(GameObject.Find("GuideFrame") != null){
		  Destroy( GameObject.Find ("GuideFrame")  );
		  
		  if(GameObject.Find("Gu_Clone1") != null){
			  GameObject.Find ("Gu_Clone1").GetComponent<Image>().enabled = true;
			  GameObject.Find ("Gu_Clone2").GetComponent<Image>().enabled = true;
			  GameObject.Find ("Gu_Clone3").GetComponent<Image>().enabled = true;
			  
			  CancelInvoke();
		      // After resuming, timeScale is 1, so the delay is five frames of real time, e.g.
		      // about 0.083 s at 60 fps.
		      Invoke("GuideClose_Effect", (5f * Time.unscaledDeltaTime) / Time.timeScale);
		  }
		 }
	}
	
	public void GameGuide(){
		
		GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect ("Electro");
		
		if(Time.timeScale == 1){
			GameObject.Find ("Gu_Clone1").GetComponent<Image>().enabled = false;
			GameObject.Find ("Gu_Clone2").GetComponent<Image>().enabled = false;
			GameObject.Find ("Gu_Clone3").GetComponent<Image>().enabled = false;
            PauseGame();
		}
		
		// Renamed because Instantiate appends "(Clone)", and PauseGame finds and destroys it by
		// this exact name.
		GameObject guideFrame = Instantiate(Resources.Load ("1_CanvasResource/GuideFrame")) as GameObject;
		guideFrame.name = "GuideFrame";
	}
	
	void Remove_Effects(){
	    if(GameObject.Find ("TakenFrame").transform.childCount > 0){
		    // Starts at index 1, so the first child stays; with 3 children, 1 and 2 go. Destroy
		    // waits until the frame ends, so indices don't shift mid-loop.
		    for(int a = GameObject.Find ("TakenFrame").transform.childCount, b = 1; b < a; b++){ Destroy(GameObject.Find ("TakenFrame").transform.GetChild(b).gameObject); }
	    }
	}
	
	public void GuideClose_Effect(){
		
		// Each call hides the first still-visible image and schedules another call, so Clone1 to
		// Clone3 vanish in turn and the chain ends after Clone3.
		if(GameObject.Find ("Gu_Clone1").GetComponent<Image>().enabled){
			GameObject.Find ("Gu_Clone1").GetComponent<Image>().enabled = false;
			Invoke("GuideClose_Effect", (5f * Time.deltaTime) / Time.timeScale);
			return;
		}
		if(GameObject.Find ("Gu_Clone2").GetComponent<Image>().enabled){
			GameObject.Find ("Gu_Clone2").GetComponent<Image>().enabled = false;
			Invoke("GuideClose_Effect", (5f * Time.deltaTime) / Time.timeScale);
			return;
		}
		if(GameObject.Find ("Gu_Clone3").GetComponent<Image>().enabled){
			GameObject.Find ("Gu_Clone3").GetComponent<Image>().enabled = false;
			return;
		}
	}
	
}
