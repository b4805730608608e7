/*
 * Runs a map selection screen: each of 21 map buttons shows the best score it needs, and a click
 * either reports that requirement or makes the map the current one. Start fixes the limit table
 * and finds the status text, then SetUp writes every "LEVEL n" label, places the selection icon on
 * the current map and blanks labels the player's bestScore already meets. SelectMap takes the
 * clicked button's name and compares bestScore, read from SaveLoad_Scr on the same GameObject,
 * against that map's limit. A button's name is the map key everywhere: it is stored and saved as
 * nowMap, looked up as a scene object for the icon, and loaded as a scene by PlayGame.
 * BacktoMainMenu and PlayGame both show a loading frame before switching scenes.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MapSelect_Scr : MonoBehaviour {

    /// <summary>
    /// The SaveLoad_Scr on this same GameObject. It supplies bestScore for every unlock check and
    /// holds nowMap, which Save persists after a selection.
    /// </summary>
    private SaveLoad_Scr saveLoad_Scr;
    /// <summary>
    /// Picks which limit table Start fills: the release table when false, the testing table when
    /// true.
    /// </summary>
    private bool testing;

    // Map Select limit
    private int map_1_Limit;
    /// <summary>
    /// Each map_N_Limit is the lowest bestScore at which map N can be chosen. A score equal to the
    /// limit counts, because every check uses &gt;=.
    /// </summary>
    private int map_2_Limit;
    private int map_3_Limit;
    private int map_4_Limit;
    private int map_5_Limit;

    // ---- 2017-4-18 ----
    private int map_6_Limit;
    private int map_7_Limit;
    private int map_8_Limit;
    private int map_9_Limit;
    private int map_10_Limit;
    private int map_11_Limit;
    private int map_12_Limit;
    private int map_13_Limit;
    private int map_14_Limit;
    private int map_15_Limit;
    private int map_16_Limit;
    private int map_17_Limit;
    private int map_18_Limit;
    private int map_19_Limit;
    private int map_20_Limit;
    private int map_21_Limit;
    // ---------------

    private Text mapInfo_Txt;

    void Start() {

        // timeScale is global and persists across scene loads, so a paused or slowed value left by
        // a game scene is reset to normal speed here.
        Time.timeScale = 1;

        // Cached for Remove_Unlocked, ShowNowMap and SelectMap. All of them run only after Start
        // has set this field and the limit table.
        saveLoad_Scr = GetComponent<SaveLoad_Scr>();

        // The release table applies. Set to true, every map would use limit 1, so any bestScore of 1
        // or more would unlock all maps.
        testing = false;

        // Map Select limit #Release#
        if (!testing) {
            // In the release table, map 1 needs 1 and each later map n needs 5 * (n - 1): map 2
            // needs 5, map 10 needs 45 and map 21 needs 100. Because limits rise with the map
            // number, meeting one map's limit also meets every earlier map's.
            map_1_Limit = 1;
            map_2_Limit = 5;
            map_3_Limit = 10;
            map_4_Limit = 15;
            map_5_Limit = 20;

            // ---- 2017-4-18 ----
            map_6_Limit = 25;
            map_7_Limit = 30;
            map_8_Limit = 35;
            map_9_Limit = 40;
            map_10_Limit = 45;
            map_11_Limit = 50;
            map_12_Limit = 55;
            map_13_Limit = 60;
            map_14_Limit = 65;
            map_15_Limit = 70;
            map_16_Limit = 75;
            map_17_Limit = 80;
            map_18_Limit = 85;
            map_19_Limit = 90;
            map_20_Limit = 95;
            map_21_Limit = 100;
            // -------------
        }
        // Map Select limit #Testing#
        else if (testing) {
            map_1_Limit = 1;
            map_2_Limit = 1;
            map_3_Limit = 1;
            map_4_Limit = 1;
            map_5_Limit = 1;

            // ---- 2017-4-18 ----
            map_6_Limit = 1;
            map_7_Limit = 1;
            map_8_Limit = 1;
            map_9_Limit = 1;
            map_10_Limit = 1;
            map_11_Limit = 1;
            map_12_Limit = 1;
            map_13_Limit = 1;
            map_14_Limit = 1;
            map_15_Limit = 1;
            map_16_Limit = 1;
            map_17_Limit = 1;
            map_18_Limit = 1;
            map_19_Limit = 1;
            map_20_Limit = 1;
            map_21_Limit = 1;
            // ---------------
        }

        // MapInfo_Txt is the single status line for SelectMap's locked and selected messages. It
        // starts empty, so nothing shows until a map button is clicked.
        mapInfo_Txt = GameObject.Find("MapInfo_Txt").GetComponent<Text>();
        mapInfo_Txt.text = "";

        // SetUp comes last because it reads the limits and the Text reference set above.
        SetUp();
    }

    /// <summary>
    /// Show_UnlockDay must run before Remove_Unlocked: the first writes a label on all 21 maps and
    /// the second blanks the ones already reached. In the other order, every blanked label would be
    /// written back.
    /// </summary>
    void SetUp() {

        // Show the unlock day of map
        Show_UnlockDay();

        // Show the legend on nowMap
        ShowNowMap();

        // Remove unlocked text
        Remove_Unlocked();
    }


    //Show_UnlockDay---------------------------------------------
    void Show_UnlockDay() {
        // Set Limit
        string tLev = "LEVEL ";
        // Each map button is found by its object name, Map_1 to Map_21, and needs a child named
        // Unlock_Txt with a Text. With the release table, map 4 shows "LEVEL 15".
        GameObject.Find("Map_1").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_1_Limit.ToString();
        GameObject.Find("Map_2").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_2_Limit.ToString();
        GameObject.Find("Map_3").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_3_Limit.ToString();
        GameObject.Find("Map_4").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_4_Limit.ToString();
        GameObject.Find("Map_5").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_5_Limit.ToString();

        // ---- 2017-4-18 ----
        GameObject.Find("Map_6").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_6_Limit.ToString();
        GameObject.Find("Map_7").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_7_Limit.ToString();
        GameObject.Find("Map_8").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_8_Limit.ToString();
        GameObject.Find("Map_9").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_9_Limit.ToString();
        GameObject.Find("Map_10").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_10_Limit.ToString();
        GameObject.Find("Map_11").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_11_Limit.ToString();
        GameObject.Find("Map_12").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_12_Limit.ToString();
        GameObject.Find("Map_13").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_13_Limit.ToString();
        GameObject.Find("Map_14").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_14_Limit.ToString();
        GameObject.Find("Map_15").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_15_Limit.ToString();
        GameObject.Find("Map_16").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_16_Limit.ToString();
        GameObject.Find("Map_17").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_17_Limit.ToString();
        GameObject.Find("Map_18").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_18_Limit.ToString();
        GameObject.Find("Map_19").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_19_Limit.ToString();
        GameObject.Find("Map_20").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_20_Limit.ToString();
        GameObject.Find("Map_21").transform.Find("Unlock_Txt").GetComponent<Text>().text = tLev + map_21_Limit.ToString();
        // -------------
    }
    //-----------------------------------------------------------

    // Remove unlocked text
    void Remove_Unlocked() {

        // The checks are separate ifs, not else-ifs, so every reached map is cleared. For example,
        // bestScore 12 blanks maps 1 to 3 (limits 1, 5 and 10) and leaves map 4 at "LEVEL 15". A
        // bestScore of 0 leaves every label in place, map 1's included.
        int pScore = saveLoad_Scr.bestScore;

        if (pScore >= map_1_Limit) {
            GameObject.Find("Map_1").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_2_Limit) {
            GameObject.Find("Map_2").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_3_Limit) {
            GameObject.Find("Map_3").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_4_Limit) {
            GameObject.Find("Map_4").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_5_Limit) {
            GameObject.Find("Map_5").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }

        // ---- 2017-4-18 ----
        if (pScore >= map_6_Limit) {
            GameObject.Find("Map_6").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_7_Limit) {
            GameObject.Find("Map_7").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_8_Limit) {
            GameObject.Find("Map_8").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_9_Limit) {
            GameObject.Find("Map_9").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_10_Limit) {
            GameObject.Find("Map_10").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_11_Limit) {
            GameObject.Find("Map_11").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_12_Limit) {
            GameObject.Find("Map_12").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_13_Limit) {
            GameObject.Find("Map_13").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_14_Limit) {
            GameObject.Find("Map_14").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_15_Limit) {
            GameObject.Find("Map_15").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_16_Limit) {
            GameObject.Find("Map_16").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_17_Limit) {
            GameObject.Find("Map_17").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_18_Limit) {
            GameObject.Find("Map_18").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_19_Limit) {
            GameObject.Find("Map_19").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_20_Limit) {
            GameObject.Find("Map_20").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        if (pScore >= map_21_Limit) {
            GameObject.Find("Map_21").transform.Find("Unlock_Txt").GetComponent<Text>().text = "";
        }
        // -------------
    }

    // Show the legend on nowMap
    public void ShowNowMap() {

        // 将MapSelectIcon拉到nowMap的指定子游戏对象TickFrame' Position处
        GameObject.Find("MapSelectIcon").transform.position = GameObject.Find(saveLoad_Scr.nowMap).transform.Find("TickFrame").transform.position;
    }

    // -------------------------------------------------------------------
    // Select map, check the current select map 
    // -------------------------------------------------------------------
    public void SelectMap() {
        // Works from whichever object the EventSystem has selected. With none, the method returns
        // without touching the text, the sound or the save.
        if(EventSystem.current.currentSelectedGameObject != null) {

            // At first need to find out which button on did p clicked
            // And store the value the button.name;
            string btnName = EventSystem.current.currentSelectedGameObject.name;

            // Check if the player's score was reach the limit
            int pScore = saveLoad_Scr.bestScore;
            // A name matches at most one block below, so these are set at most once, and limit is
            // filled only when that map is still locked. If the name is none of Map_1 to Map_21,
            // both keep their defaults and the locked branch reports level 0.
            bool reachTheLimit = false;
            int limit = 0;

            // Example with bestScore 12: Map_3 (limit 10) sets reachTheLimit, while Map_4 (limit
            // 15) leaves it false and sets limit to 15.
            if (btnName == "Map_1") {
                if (pScore >= map_1_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_1_Limit) {
                    limit = map_1_Limit;
                }
            }
            if (btnName == "Map_2") {
                if (pScore >= map_2_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_2_Limit) {
                    limit = map_2_Limit;
                }
            }
            if (btnName == "Map_3") {
                if (pScore >= map_3_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_3_Limit) {
                    limit = map_3_Limit;
                }
            }
            if (btnName == "Map_4") {
                if (pScore >= map_4_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_4_Limit) {
                    limit = map_4_Limit;
                }
            }
            if (btnName == "Map_5") {
                if (pScore >= map_5_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_5_Limit) {
                    limit = map_5_Limit;
                }
            }

            // ---- 2017-4-18 ----
            if (btnName == "Map_6") {
                if (pScore >= map_6_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_6_Limit) {
                    limit = map_6_Limit;
                }
            }
            if (btnName == "Map_7") {
                if (pScore >= map_7_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_7_Limit) {
                    limit = map_7_Limit;
                }
            }
            if (btnName == "Map_8") {
                if (pScore >= map_8_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_8_Limit) {
                    limit = map_8_Limit;
                }
            }
            if (btnName == "Map_9") {
                if (pScore >= map_9_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_9_Limit) {
                    limit = map_9_Limit;
                }
            }
            if (btnName == "Map_10") {
                if (pScore >= map_10_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_10_Limit) {
                    limit = map_10_Limit;
                }
            }
            if (btnName == "Map_11") {
                if (pScore >= map_11_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_11_Limit) {
                    limit = map_11_Limit;
                }
            }
            if (btnName == "Map_12") {
                if (pScore >= map_12_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_12_Limit) {
                    limit = map_12_Limit;
                }
            }
            if (btnName == "Map_13") {
                if (pScore >= map_13_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_13_Limit) {
                    limit = map_13_Limit;
                }
            }
            if (btnName == "Map_14") {
                if (pScore >= map_14_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_14_Limit) {
                    limit = map_14_Limit;
                }
            }
            if (btnName == "Map_15") {
                if (pScore >= map_15_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_15_Limit) {
                    limit = map_15_Limit;
                }
            }
            if (btnName == "Map_16") {
                if (pScore >= map_16_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_16_Limit) {
                    limit = map_16_Limit;
                }
            }
            if (btnName == "Map_17") {
                if (pScore >= map_17_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_17_Limit) {
                    limit = map_17_Limit;
                }
            }
            if (btnName == "Map_18") {
                if (pScore >= map_18_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_18_Limit) {
                    limit = map_18_Limit;
                }
            }
            if (btnName == "Map_19") {
                if (pScore >= map_19_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_19_Limit) {
                    limit = map_19_Limit;
                }
            }
            if (btnName == "Map_20") {
                if (pScore >= map_20_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_20_Limit) {
                    limit = map_20_Limit;
                }
            }
            if (btnName == "Map_21") {
                if (pScore >= map_21_Limit) {
                    reachTheLimit = true;
                }
                else if (pScore < map_21_Limit) {
                    limit = map_21_Limit;
                }
            }
            // -------------

            // Clear or open the mapInfo_Txt
            mapInfo_Txt.text = "";


            // Both outcomes start from the cleared text. When locked, the method shows the needed
            // score, such as "UNLOCKED AT LEVEL 15", plays CameraRotate, and leaves nowMap and the
            // save untouched. When unlocked, it plays Electro, stores btnName as nowMap and saves
            // it. ShowNowMap has to follow that assignment, because it moves MapSelectIcon to the
            // TickFrame child of the object named by nowMap.
            if (!reachTheLimit) {
                mapInfo_Txt.text = "UNLOCKED AT LEVEL " + limit.ToString();
                GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
            }
            else if (reachTheLimit) {

                // Play Effect
                GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electro");

                // Set the nowMap_String
                saveLoad_Scr.nowMap = btnName;

                // Save the nowMap
                saveLoad_Scr.Save();

                // Show the legend on nowMap
                ShowNowMap();

                // Show which map was selected

                if (btnName == "Map_1") { mapInfo_Txt.text = "MAP 1 Selected"; }
                // Only the line whose name equals btnName sets the text, so Map_7 gives "MAP 7
                // Selected" and the others leave it alone.
                if (btnName == "Map_2") { mapInfo_Txt.text = "MAP 2 Selected"; }
                if (btnName == "Map_3") { mapInfo_Txt.text = "MAP 3 Selected"; }
                if (btnName == "Map_4") { mapInfo_Txt.text = "MAP 4 Selected"; }
                if (btnName == "Map_5") { mapInfo_Txt.text = "MAP 5 Selected"; }
                // ---- 2017-4-18 ----
                if (btnName == "Map_6") { mapInfo_Txt.text = "MAP 6 Selected"; }
                if (btnName == "Map_7") { mapInfo_Txt.text = "MAP 7 Selected"; }
                if (btnName == "Map_8") { mapInfo_Txt.text = "MAP 8 Selected"; }
                if (btnName == "Map_9") { mapInfo_Txt.text = "MAP 9 Selected"; }
                if (btnName == "Map_10") { mapInfo_Txt.text = "MAP 10 Selected"; }
                if (btnName == "Map_11") { mapInfo_Txt.text = "MAP 11 Selected"; }
                if (btnName == "Map_12") { mapInfo_Txt.text = "MAP 12 Selected"; }
                if (btnName == "Map_13") { mapInfo_Txt.text = "MAP 13 Selected"; }
                if (btnName == "Map_14") { mapInfo_Txt.text = "MAP 14 Selected"; }
                if (btnName == "Map_15") { mapInfo_Txt.text = "MAP 15 Selected"; }
                if (btnName == "Map_16") { mapInfo_Txt.text = "MAP 16 Selected"; }
                if (btnName == "Map_17") { mapInfo_Txt.text = "MAP 17 Selected"; }
                if (btnName == "Map_18") { mapInfo_Txt.text = "MAP 18 Selected"; }
                if (btnName == "Map_19") { mapInfo_Txt.text = "MAP 19 Selected"; }
                if (btnName == "Map_20") { mapInfo_Txt.text = "MAP 20 Selected"; }
                if (btnName == "Map_21") { mapInfo_Txt.text = "MAP 21 Selected"; }
                // --------------
            }
        }
    }
    // -------------------------------------------------------------------

    // Back_btn to main menu
    public void BacktoMainMenu() {

        // Create loading scene
        LoadingScene_Create();
        
        // The loading frame is added first so that it covers the screen while LoadScene switches
        // to MainMenu.
        SceneManager.LoadScene("MainMenu");
    }

    // PlayGame_btn to nowMap
    public void PlayGame() {

        LoadingScene_Create();

        // Loads the scene named by nowMap, so each selectable map's scene has to share its
        // button's name, Map_1 to Map_21. This GetComponent returns the same SaveLoad_Scr that
        // saveLoad_Scr caches.
        SceneManager.LoadScene(GetComponent<SaveLoad_Scr>().nowMap);
    }

    void LoadingScene_Create() {
        // The prefab comes from a Resources folder by path. SetParent with false keeps the
        // prefab's own layout values under the Canvas.
        GameObject loadingFrame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
        loadingFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // As the last sibling, the frame draws above every other child of the Canvas.
        loadingFrame.transform.SetAsLastSibling();
        // Centres the frame on the ScreenCenter_Pos object, which must exist in the scene.
        loadingFrame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
    }

}
