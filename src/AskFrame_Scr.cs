using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Shared confirm dialog. The button that opens it sets the question text, and Yes_Pressed reads
/// that text back to choose the action.
/// </summary>
public class AskFrame_Scr : MonoBehaviour {

	// True while the dialog holds the pause it started, so closing it unpauses only that pause.
	bool pausedByAsk;

	public void ShowAskFrame()
	{
		// Ignores calls without a selected UI object, so it works only from UI button clicks.
		string nameBtn = EventSystem.current.currentSelectedGameObject != null ? EventSystem.current.currentSelectedGameObject.name : string.Empty;
		if(EventSystem.current.currentSelectedGameObject != null)
		{
			//__TEXT FOR EXIT BTN:
			if(nameBtn == "ExitBtn")
			{
				GameObject.Find ("Ask_txt").GetComponent<Text> ().text = "Exit Game?";
				GameObject.Find ("Ask2_txt").GetComponent<Text> ().text = "*Return to Main Menu";
			}
			//TEXT FOR SAVE SETUP:
			else
				if(nameBtn == "SaveSetup_Btn")
			{
				GameObject.Find ("Ask_txt").GetComponent<Text> ().text = "Save Defence Setup?";
				GameObject.Find ("Ask2_txt").GetComponent<Text> ().text = "*Saves all Defense Setup";
			}
			//TEXT FOR CLEAR SETUP:
			else
				if(nameBtn == "ClearSetup_Btn")
			{
				GameObject.Find ("Ask_txt").GetComponent<Text> ().text = "Clear Defence Setup?";
				GameObject.Find ("Ask2_txt").GetComponent<Text> ().text = "*Clears all Defense Setup";
			}

			// Pauses only if the game is running. If it is already paused, only a sound plays, so
			// time stays stopped.
			if(Time.timeScale == 1)
			{
				pausedByAsk = true;
				GameObject.Find ("CamMenu").GetComponent<CamMenu_Scr> ().PauseGame ();
			}
			else
			{
				GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr> ().PlayEffect ("Electro");
			}
			transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
			//change the order in hierarchy
			transform.SetAsLastSibling ();
		}
	}

	public void Yes_Pressed()
	{
		string theAsk = GameObject.Find ("Ask_txt").GetComponent<Text> ().text;
		//EXIT FROM GAME:
		if(theAsk == "Exit Game?")
		{
			// Restore normal time before loading the menu, or the next scene starts paused.
			Time.timeScale = 1; //set the normal speed of game
			GameObject loadingFrame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
			loadingFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
			//change the order in hierarchy
			loadingFrame.transform.SetAsLastSibling ();
			loadingFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
			SceneManager.LoadScene ("MainMenu");
		}
		//SAVE ALL LEVEL DEFENCE SETUP:
		if(theAsk == "Save Defence Setup?")
		{
			// Closes the dialog and unpauses before saving. No_Pressed clears Ask_txt, so the
			// later checks in this method cannot match.
			No_Pressed();
			GameObject.Find ("LevelManager").GetComponent<PlayerInv_Scr> ().Save_SetUp();
		}
		//CLEAR ALL LEVEL DEFENCE SETUP
		if(theAsk == "Clear Defence Setup?")
		{
			No_Pressed();
			GameObject.Find ("LevelManager").GetComponent<PlayerInv_Scr> ().Clear_SetUp();
		}
	}
	public void No_Pressed()
	{
		GameObject.Find ("Ask_txt").GetComponent<Text> ().text = string.Empty;
		transform.position = GameObject.Find("Hide_Pos").transform.position;
		// PauseGame is called again here, to undo the pause started when the dialog opened; a game
		// that was paused before the dialog stays paused.
		if(pausedByAsk)
		{
			pausedByAsk = false;
			GameObject.Find ("CamMenu").GetComponent<CamMenu_Scr> ().PauseGame ();
		}
	}
}
