using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Debug_Btn_Scr : MonoBehaviour {
	
	/// <summary>
	/// Bound to a UI button; pressing it currently does nothing.
	/// </summary>
	public void DeleteSaveFiles_Btn_Pressed(){
	}
	
	public void QuitGame_Btn_Pressed(){
		Application.Quit();
	}
}
