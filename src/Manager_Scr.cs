/*
 * Scene setup and menu buttons: on start it hides every Border-tagged renderer and reflects the
 * Test preference, and it offers restart and test-toggle actions that each reload a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager_Scr : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        if (PlayerPrefs.HasKey("Test") && GameObject.Find("Test_Txt") != null)
        {
            GameObject.Find("Test_Txt").GetComponent<Text>().text = "TEST: ON";
            GameObject.Find("DebugBtns").SetActive(false);
        }
        if (GameObject.FindGameObjectsWithTag("Border") != null)
        {
            GameObject[] _borders = GameObject.FindGameObjectsWithTag("Border");

            foreach (GameObject _brd in _borders)
            {
                _brd.GetComponent<Renderer>().enabled = false;
            }

            Array_CleanUp(_borders);
        }
	}

    public void RestartBtn_Pressed()
    {
        // Restart wipes every PlayerPrefs key, including map item state and the Test flag, and
        // removes the saved file before returning to MainMenu.
        PlayerPrefs.DeleteAll();

        if (System.IO.File.Exists(Application.persistentDataPath + "/SystemsPart.prt"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/SystemsPart.prt");
        }

        SceneManager.LoadScene("MainMenu");
    }

    public void TestBtn_Pressed()
    {
        if (!PlayerPrefs.HasKey("Test"))
        {
            // Only the presence of this key is checked here, so the value stored does not matter.
            PlayerPrefs.SetString("Test", string.Empty);
            GameObject.Find("Test_Txt").GetComponent<Text>().text = "TEST: ON";
            SceneManager.LoadScene("Map_0");
        }
        else
        {
            PlayerPrefs.DeleteKey("Test");
            GameObject.Find("Test_Txt").GetComponent<Text>().text = "TEST: OFF";

            SceneManager.LoadScene("Map_0");
        }
    }

    //METHODS FOR GRAB ALL GAMEOBJECTS FEATURES
    public void Array_CleanUp(GameObject[] _arrays)
    {
        // Sets each slot to null; the GameObjects themselves stay in the scene.
        System.Array.Clear(_arrays, 0, _arrays.Length);
    }
}
