/*
 * Builds and walks a grid of maps stored in PlayerPrefs. The key "H,V" holds the scene name for a
 * cell, "H,V" plus a gate name marks that gate as used, and Current_H, Current_V and NextGate
 * record where the player is and which gate they arrive through. LoadNextMap saves state, steps
 * the coordinates by the chosen gate, picks a scene for a new cell from a shuffled list of map
 * numbers, and loads it. CheckGate and CreateMap_StartSetUp run in the loaded scene to show each
 * gate's used state and to place the player at the arrival gate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreateMapsList_Scr : MonoBehaviour {
	
	/// <summary>
	/// Number of random maps (3, set in Start), which is also the length of each shuffled list.
	/// </summary>
	private int max_MapAmnt;
	/// <summary>
	/// Scratch list of the numbers already drawn, used by Get_RandomMap to avoid repeats; it is
	/// null until Create_RandomMaps runs.
	/// </summary>
	private List<int> randMapList;
	
	// Use this for initialization
	void Start () {
		max_MapAmnt = 3;
		
		CheckGate();
	}
	
	/// <summary>
	/// For each gate, a recorded key removes its Red marker and a missing key removes its Blue one,
	/// so one of the two remains. Only G_A's presence is checked; G_B to G_D must then exist.
	/// </summary>
	public void CheckGate(){
		if(GameObject.Find("G_A") != null){
			int hVal = PlayerPrefs.GetInt("Current_H");
			int vVal = PlayerPrefs.GetInt("Current_V");
			
			if(PlayerPrefs.HasKey(hVal + "," + vVal + "G_A")){
				Destroy(GameObject.Find("G_A").transform.Find("KeyCheck").transform.Find("Red").gameObject);
			}else{
				Destroy(GameObject.Find("G_A").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
			}
			
			if(PlayerPrefs.HasKey(hVal + "," + vVal + "G_B")){
				Destroy(GameObject.Find("G_B").transform.Find("KeyCheck").transform.Find("Red").gameObject);
			}else{
				Destroy(GameObject.Find("G_B").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
			}
			
			if(PlayerPrefs.HasKey(hVal + "," + vVal + "G_C")){
				Destroy(GameObject.Find("G_C").transform.Find("KeyCheck").transform.Find("Red").gameObject);
			}else{
				Destroy(GameObject.Find("G_C").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
			}
			
			if(PlayerPrefs.HasKey(hVal + "," + vVal + "G_D")){
				Destroy(GameObject.Find("G_D").transform.Find("KeyCheck").transform.Find("Red").gameObject);
			}else{
				Destroy(GameObject.Find("G_D").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
			}
		}
	}
	
	public void CreateMap_StartSetUp(){
		if(PlayerPrefs.HasKey("NextGate")){
			string nextGate = PlayerPrefs.GetString("NextGate");
			// The player keeps its own height and takes only the x, the z and the facing of the
			// gate's Start_Pos.
			GameObject startPosObj = GameObject.Find(nextGate).transform.Find("Start_Pos").gameObject;
			
			Vector3 startPos = startPosObj.transform.position;
			GameObject player = GameObject.Find("Player");
			Vector3 playerPos = player.transform.position;

			Vector3 newPos = new Vector3(startPos.x, playerPos.y, startPos.z);
			player.transform.position = newPos;
			player.transform.rotation = startPosObj.transform.rotation;
		}
		
		// No origin cell means a fresh game: cell 0,0 becomes Map_0, and every gate loses its Blue
		// marker, as CheckGate does for gates with no record.
		if (!PlayerPrefs.HasKey("0,0")){
			PlayerPrefs.SetString("0,0","Map_0");
            PlayerPrefs.SetInt("Current_H",0);
            PlayerPrefs.SetInt("Current_V",0);
			PlayerPrefs.SetString("NowScene","Map_0");
			
			if(GameObject.Find("G_A") != null){
				Destroy(GameObject.Find("G_A").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
				Destroy(GameObject.Find("G_B").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
				Destroy(GameObject.Find("G_C").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
				Destroy(GameObject.Find("G_D").transform.Find("KeyCheck").transform.Find("Blue").gameObject);
			}
		}
		
		if(!PlayerPrefs.HasKey("RandMap_1")){ Create_RandomMaps(); }
    }
	
	public void Create_RandomMaps(){
        //Create Random List ------------------------------------
		
		randMapList = new List<int>(); ;
		
		//Saving Random List ------------------------------------
		PlayerPrefs.SetInt("NextMapSet", (max_MapAmnt+1));

        // Writes RandMap_1 to RandMap_3 as a shuffle of 1 to 3, for example 2, 3, 1; the list is
        // cleared afterwards because only PlayerPrefs keeps the result.
        for (int i = 1; i < (max_MapAmnt+1); i++) {
			int rMap = Get_RandomMap(max_MapAmnt);
			randMapList.Add(rMap);
			PlayerPrefs.SetInt("RandMap_" + i, rMap);
        }
		
		randMapList.Clear();
	}
	
	public int Get_RandomMap(int maxMap){
		// Integer Random.Range excludes its upper bound, so this draws 1 to maxMap. Redrawing
		// until the value is unused only ends while randMapList holds fewer than maxMap values.
		int newRandomMap = UnityEngine.Random.Range(1,maxMap+1);
		
		while(randMapList.Contains(newRandomMap)){
			newRandomMap = UnityEngine.Random.Range(1,maxMap+1);
		}
		
		return newRandomMap;
	}
	
	public void LoadNextMap(string gateName){
        GameObject loadingFrame = (GameObject)Instantiate(Resources.Load("1_CanvasResource/Loading_frame"));
        loadingFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
        loadingFrame.transform.SetAsLastSibling();
        loadingFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;

		CameraControl_Script ccScript = GameObject.Find("MainCamera").GetComponent<CameraControl_Script>();
		// Camera distance, field of view, items and the save are all written before the scene
		// changes.
		PlayerPrefsX.SetVector3("PlayerCamDist",ccScript.distanceToPlayer);
        PlayerPrefs.SetFloat("Cam_Fov", GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView);
        
		GetComponent<MapControl_Scr>().SaveItems();
		SaveLoad_Scr saveLoadScr = GetComponent<SaveLoad_Scr>();
		saveLoadScr.Save();

        // Example: with NextMapSet at 1, a new list is saved and the counter is reset to 4, then
        // decremented to 3, so RandMap_3 of the new list is used.
        if (PlayerPrefs.GetInt("NextMapSet") == 1) { Create_RandomMaps(); }

        int newRandomMapSet = PlayerPrefs.GetInt("NextMapSet") - 1;

        PlayerPrefs.SetInt("NextMapSet",newRandomMapSet);
		int nextMap = PlayerPrefs.GetInt("RandMap_" + newRandomMapSet);
		
		int newHVal = PlayerPrefs.GetInt("Current_H");
		int newVVal = PlayerPrefs.GetInt("Current_V");
		
        // Marks the gate left through in the current cell, which CheckGate reads on return.
        PlayerPrefs.SetString(newHVal + "," + newVVal + gateName, gateName);
		
		string nextGate = string.Empty;
		// Leaving by G_A moves one cell to H-1 and arrives at G_B, and G_B is the reverse. G_C
		// moves to V+1 and arrives at G_D, and G_D is the reverse. An unknown gate name leaves the
		// cell unchanged and NextGate empty.
		switch(gateName){
            case "G_A":
                nextGate = "G_B";
				newHVal -= 1;
                    break;
            case "G_B":
                nextGate = "G_A";
				newHVal += 1;
                    break;
            case "G_C":
                nextGate = "G_D";
				newVVal += 1;
                    break;
            case "G_D":
                nextGate = "G_C";
				newVVal -= 1;
                   break;
        }
	
        PlayerPrefs.SetString("NextGate", nextGate);	
		PlayerPrefs.SetInt("Current_H",newHVal);
		PlayerPrefs.SetInt("Current_V",newVVal);
		PlayerPrefs.SetString(newHVal + "," + newVVal + nextGate, nextGate);

		// A cell visited before reloads its stored scene; the map number drawn above then goes
		// unused, though the counter has still moved.
		if(!PlayerPrefs.HasKey(newHVal + "," + newVVal)){
			string randomMap = "Map_" + nextMap;
			PlayerPrefs.SetString(newHVal + "," + newVVal, randomMap);
			PlayerPrefs.SetString("NowScene",randomMap);
			GoTo_NextScene(randomMap);
		}else if(PlayerPrefs.HasKey(newHVal + "," + newVVal)){
			PlayerPrefs.SetString("NowScene",PlayerPrefs.GetString(newHVal + "," + newVVal));
			GoTo_NextScene(PlayerPrefs.GetString(newHVal + "," + newVVal));
		}
    }
	
	private void GoTo_NextScene(string _sceneName){
		SceneManager.LoadScene(_sceneName);
	}
}
