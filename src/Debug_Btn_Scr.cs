/*
 * Debug buttons: one clears all PlayerPrefs and deletes SystemsPart.prt from persistentDataPath,
 * the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Debug_Btn_Scr : MonoBehaviour {
	
	public void DeleteSaveFiles_Btn_Pressed(){
		PlayerPrefs.DeleteAll();
		if(System.IO.File.Exists(Application.persistentDataPath + "/SystemsPart.prt")){
			System.IO.File.Delete(Application.persistentDataPath + "/SystemsPart.prt");
		}
	}
	
	public void QuitGame_Btn_Pressed(){
		Application.Quit();
	}
}
