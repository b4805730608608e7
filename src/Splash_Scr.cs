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
		
		GameObject lFabric = Instantiate(Resources.Load("1_CanvasResource/Loading_frame") as GameObject);
		lFabric.transform.SetParent(GameObject.Find("Canvas").transform, false);
		lFabric.transform.SetAsLastSibling();
		lFabric.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
	}
}
