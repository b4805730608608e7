/*
 * Handles the round's end, restart and the health and grenade display, working with SaveLoad_Scr
 * and PlayerInv_Scr on the same object. PlayerState pauses time and shows the result frame.
 * NextBattle either calls Video_Scr.ShowRewardedAd or goes straight to VideoShown, which updates
 * vidAmnt, advances the day when no enemies remain, saves and reloads the current map. RestartGame
 * clears saved preferences except the tutorial flag and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour {

	private SaveLoad_Scr saveLoad_Scr;
	private PlayerInv_Scr playerInv_Scr;

	private void Awake() {
        // Time.timeScale survives scene loads, so this undoes the pause PlayerState set before the
        // reload.
        Time.timeScale = 1f;
		playerInv_Scr = GetComponent<PlayerInv_Scr>();
        
    }

	void Start () {

		saveLoad_Scr = GetComponent<SaveLoad_Scr>();

		GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().SetUpCam_AtStart();
	}

	#region SHOW STATUSES
	public void Status_Show(string _status) {
		// Unknown status strings do nothing.
		switch(_status) {
			case "Show_Health": ShowHealth(); break;
			case "Show_Grenade":
				Text grenade_txt = GameObject.Find("Grenade_Txt").GetComponent<Text>();
				grenade_txt.text = playerInv_Scr.plyGrenade.ToString();
				break;
		}
	}

	private void ShowHealth() {

		MeshRenderer first = GameObject.Find("Ph_1").GetComponent<MeshRenderer>();
		MeshRenderer second = GameObject.Find("Ph_2").GetComponent<MeshRenderer>();
		MeshRenderer third = GameObject.Find("Ph_3").GetComponent<MeshRenderer>();
		MeshRenderer fourth = GameObject.Find("Ph_4").GetComponent<MeshRenderer>();
		// Pips fill up to plyHealth; values outside 1–4 leave the renderers as they were, so 0
		// keeps the last display.
		if(playerInv_Scr.plyHealth == 1) {
			first.enabled = true;
			second.enabled = false;
			third.enabled = false;
			fourth.enabled = false;			
		} else if(playerInv_Scr.plyHealth == 2) {
			first.enabled = true;
			second.enabled = true;
			third.enabled = false;
			fourth.enabled = false;			
		} else if(playerInv_Scr.plyHealth == 3) {
			first.enabled = true;
			second.enabled = true;
			third.enabled = true;
			fourth.enabled = false;			
		} else if(playerInv_Scr.plyHealth == 4) {
			first.enabled = true;
			second.enabled = true;
			third.enabled = true;
			fourth.enabled = true;			
		}
	}

	#endregion

	public void PlayerState(string _state) {		
		Time.timeScale = 0f;
		GameObject.Find("StateFrame").transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
		GameObject.Find("Player").GetComponent<PlayerJoystick_Script>().Deactivate_Joysticks();

		PlayerInv_Scr playerInv_Scr = GameObject.Find("LevelManager").GetComponent<PlayerInv_Scr>();
		playerInv_Scr.grenadeBtn.SetActive(false);
		playerInv_Scr.detonBtn.SetActive(false);
		Text state_txt = GameObject.Find("LevelCleared_Txt").GetComponent<Text>();
		Text wVideo_txt = GameObject.Find("WatchVideo_Txt").GetComponent<Text>();
		Text vFailed_txt = GameObject.Find("VideoFailed_Txt").GetComponent<Text>();
		Text cont_txt = GameObject.Find("Cont_Txt").GetComponent<Text>();

		// The watch-video text shows only when vidAmnt is zero, the case in which NextBattle calls
		// ShowRewardedAd; a negative count changes nothing.
		if(saveLoad_Scr.vidAmnt > 0) {
            wVideo_txt.enabled = false;
        } else if(saveLoad_Scr.vidAmnt == 0) {
            wVideo_txt.enabled = true;
        }

		vFailed_txt.enabled = false;

		// Any other state leaves both texts unchanged.
		if(_state == "Won") {
			state_txt.text = "CLEARED!!!";
			cont_txt.text = "NEXT ROUND!!!";
		} else if(_state == "Lose") {
			state_txt.text = "FAILED";
			cont_txt.text = "TRY AGAIN!!!";
		}

		GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("GameState");
		
	}

	#region NEXT BATTLE BUTTON
	public void NextBattle() {
		Time.timeScale = 1f;

		// While a DebugBtns object is active in the scene, the ad step is skipped.
		if(GameObject.Find("DebugBtns") != null) {
			VideoShown();
			return;
		}

		if(saveLoad_Scr.vidAmnt == 0) {
			GetComponent<Video_Scr>().ShowRewardedAd();
        } else if(saveLoad_Scr.vidAmnt > 0) {
            VideoShown();
        }

		
	}

	public void VideoShown() {
        // vidAmnt 3 becomes 2; at 0 it refills to vid_Max. A negative count matches neither branch
        // and stays as it is.
        int _vidAmnt = saveLoad_Scr.vidAmnt;

        if(GetComponent<SaveLoad_Scr>().vidAmnt > 0) {
            _vidAmnt--;
            saveLoad_Scr.vidAmnt = _vidAmnt;
        } else if(saveLoad_Scr.vidAmnt == 0) {
            saveLoad_Scr.vidAmnt  = saveLoad_Scr.vid_Max;
        }

        LoadingScene_Create();

        //if enemy Left = 0 go to next level/day 
        if(GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().zAmnt <= 0) {
            // The day advances only when no enemies remain, so a lost round reloads the same day;
            // bestScore keeps the highest day reached.
            saveLoad_Scr.day++;

            if(saveLoad_Scr.day > saveLoad_Scr.bestScore) {
                saveLoad_Scr.bestScore = saveLoad_Scr.day;
            }
        }

		//Load current map
        saveLoad_Scr.Save();
        SceneManager.LoadScene(saveLoad_Scr.nowMap);
    }

	public void VideoFailed() {
		Text loseVFailed_txt = GameObject.Find("Lose_VideoFailed_Txt").GetComponent<Text>();
		loseVFailed_txt.enabled = true;
	}
	#endregion

	#region RESTART GAME BUTTON
	public void RestartGame() {
		LoadingScene_Create();
		Reset_GameFiles();
		Time.timeScale = 1f;
	}

	private void Reset_GameFiles() {
		//check current state of tutorial 
		bool tutVal = false;
		// Only the key's presence matters, so after DeleteAll it is restored with an empty value.
		if(PlayerPrefs.HasKey("TutShown") == true)
			tutVal = true;
		//delete all Playerpref file exept the tut state	
		PlayerPrefs.DeleteAll();
		if(tutVal == true)
			PlayerPrefs.SetString("TutShown", string.Empty);

		// Day resets to 1 and is saved before the main menu loads.
		saveLoad_Scr.day = 1;
		saveLoad_Scr.Save();

		SceneManager.LoadScene("MainMenu");
	}
	#endregion
	
	public void LoadingScene_Create() {
		GameObject canv = GameObject.Find("Canvas");
        GameObject gLoadScreenFrame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
        // worldPositionStays false keeps the prefab's canvas layout; SetAsLastSibling draws it
        // above the other canvas children.
        gLoadScreenFrame.transform.SetParent(canv.transform, false);
        gLoadScreenFrame.transform.SetAsLastSibling();
        gLoadScreenFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
    }
}
