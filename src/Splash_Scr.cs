/*
 * Resets the time scale to 1 on load and, when asked, shows a loading overlay and then opens the
 * MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash_Scr : MonoBehaviour {

	private void Start() {
		
		Time.timeScale = 1;
	}

	public void GoToMainMenu() {

		LoadingScene_Create();
		SceneManager.LoadScene("MainMenu");
	}
	
	private void LoadingScene_Create() {
		
		GameObject loadingFrame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame") as GameObject);
		loadingFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
		// Making it the last sibling draws the overlay above the other Canvas children until the
		// scene switch completes.
		loadingFrame.transform.SetAsLastSibling();
		loadingFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
	}
}
