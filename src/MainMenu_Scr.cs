/*
 * Drives the main menu: on load it resets the time scale, hides the info line and shows the saved
 * day, or 1 when no save can be read. Restart and Quit each need two presses. The first press
 * stores a state word in menuState, shows a prompt and schedules Reset_MenuState, so a second
 * press only acts while that word is still set. Start and Guide put up a loading overlay before
 * switching scene.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu_Scr : MonoBehaviour {

	Text m_info_Txt;
	string menuState;

	private void Start() {
		
		// The confirm delays below divide by Time.timeScale, so it is set to 1 here first.
		Time.timeScale = 1;
		
		m_info_Txt = GameObject.Find("MenuInfo_Txt").GetComponent<Text>();
		
		menuState = string.Empty;
		m_info_Txt.text = string.Empty;
		m_info_Txt.enabled = false;
		
		
		if(File.Exists(Application.persistentDataPath + "/SystemsPart.prt")) {
			
			BinaryFormatter bFormat = new BinaryFormatter();
			// Only the saved-game class may be built from the file; a corrupt or foreign file reads as no save.
			bFormat.Binder = new Tutorial_Manager.Binder();

			FileStream fStream = File.Open(Application.persistentDataPath + "/SystemsPart.prt", FileMode.Open);

			Tutorial_Manager data = null;
			// A SerializationException, or an object of another type turned to null by as, leaves
			// data null; the finally closes the stream in both cases.
			try { data = bFormat.Deserialize(fStream) as Tutorial_Manager; } catch (SerializationException) { } finally { fStream.Close(); }

			GameObject.Find("DayAmnt_Txt").GetComponent<Text>().text = data != null ? data.day.ToString() : "1";			
		
		}else {
		
			GameObject.Find("DayAmnt_Txt").GetComponent<Text>().text = "1";
		
		}
	}
	
	public void MainMenu_StartButton_Pressed() {

        LoadingScene_Create();
		SceneManager.LoadScene("Map_1");
	}
    
	public void RefreshTheGame() {
		
		// Cancelling first drops a reset pending from either button, so the window restarts from
		// this press.
		CancelInvoke();		
		float lgth = 100;
		
		if(menuState != "Refresh") {
		
			// Clearing first also drops an Exit prompt, so switching buttons asks for confirmation
			// again.
			Reset_MenuState();
			menuState = "Refresh";
			m_info_Txt.text = "PRESS AGAIN TO RESTART";
			m_info_Txt.enabled = true;
			
			// The delay is about 100 frames at the current frame time: at 60 fps and scale 1, 100
			// × 0.0167 / 1 ≈ 1.7 s to press again.
			Invoke("Reset_MenuState", lgth * Time.deltaTime / Time.timeScale);
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");
			return;
			
		}else {
		
			// On the second press it writes a fresh save (day 1, Map_1, best score 1) and clears
			// every PlayerPrefs key.
			GetComponent<SaveLoad_Scr>().day = 1; 
			GetComponent<SaveLoad_Scr>().nowMap = "Map_1";
			GetComponent<SaveLoad_Scr>().bestScore = 1;
			GetComponent<SaveLoad_Scr>().Save();
			
			PlayerPrefs.DeleteAll();
			
			Reset_MenuState();
			m_info_Txt.text = "GAME RESTARTED";
			m_info_Txt.enabled = true;
			
			Invoke("Reset_MenuState", lgth * Time.deltaTime / Time.timeScale);
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");
			
			GameObject.Find("DayAmnt_Txt").GetComponent<Text>().text = "1";
			return;
		}
		
		GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");
	}
	
	public void Quit_Btn_Pressed() {
		
		CancelInvoke();
		float lgth = 80;
		
		if(menuState != "Exit") {
			
			Reset_MenuState();
			menuState = "Exit";
			m_info_Txt.text = "PRESS AGAIN TO EXIT GAME";
			m_info_Txt.enabled = true;
			Invoke("Reset_MenuState", lgth * Time.deltaTime / Time.timeScale);
			GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");
			
		}else {
			
			Reset_MenuState();
			Application.Quit();
		}
	}

	public void GuideScene() {
	
		LoadingScene_Create();
		SceneManager.LoadScene("1_GuideSetUp");
	}

	void Reset_MenuState() {
	
		menuState = string.Empty;
		m_info_Txt.text = string.Empty;
		m_info_Txt.enabled = false;
	}
    
	void LoadingScene_Create() {
	
		GameObject loadingFrame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame") as GameObject);
		loadingFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
		loadingFrame.transform.SetAsLastSibling();
		loadingFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
	}
}
