/*
 * Shows a timed status message in a shared text object and moves the panel in or out of view.
 * Start finds the text by name, records the panel's position and blanks it; each Ready_Message
 * replaces the text and restarts the hide countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour {

	private GameObject playerInfo_Txt;
	public Text playerInfo_Txt_Txt;
	
	private Vector3 startPos;

	void Start () {
		playerInfo_Txt = GameObject.Find("PlayerInfo_Txt");
		playerInfo_Txt_Txt = playerInfo_Txt.GetComponent<Text>();

		startPos = this.transform.position;

		Deactivate_PlayerInfo();
	}

	/// <summary>
	/// Only the exact strings "hide" and "show" act; hiding also clears any message.
	/// </summary>
	public void Hide_PlayerStatus_Btn(string state) {
		if(state == "hide") {
			this.transform.position = GameObject.Find("Hide_Pos").transform.position;
			Deactivate_PlayerInfo();
		} else if(state == "show") {
			this.transform.position = startPos;
		}
	}

	#region Ready to show messages
	public void Ready_Message(string message) {
		Show_Message(message);
	}

	private void Show_Message(string _message) {
		playerInfo_Txt.SetActive(true);
		playerInfo_Txt_Txt.text = string.Empty;
		// Cancels the previous message's countdown so the new one gets its full time.
		StopAllCoroutines();
		playerInfo_Txt_Txt.text = _message;
		StartCoroutine(Reset_PlayerInfo());
	}
	IEnumerator Reset_PlayerInfo() {
		// 200 frames at 60 fps, about 3.3 s whatever the frame rate. This is scaled time, so a
		// message stays up while the game is paused.
		yield return new WaitForSeconds (200/60f);
		Deactivate_PlayerInfo();
	}

	private void Deactivate_PlayerInfo() {
		playerInfo_Txt_Txt.text = string.Empty;
		playerInfo_Txt.SetActive(false);
	}
	#endregion
}
