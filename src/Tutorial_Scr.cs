using UnityEngine;

/// <summary>
/// Tutorial frame. It is shown only on the first play; the "TutShown" key then keeps it hidden,
/// and PlayerManager keeps that key when the game is restarted.
/// </summary>
public class Tutorial_Scr : MonoBehaviour {

	public void ShowTutorial() {

		if(!PlayerPrefs.HasKey("TutShown")) {
			transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
			// Only the key's presence matters, as in PlayerManager.
			PlayerPrefs.SetString("TutShown", string.Empty);
		}else {
			transform.position = GameObject.Find("Hide_Pos").transform.position;
		}
	}
}
