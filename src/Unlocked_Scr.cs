using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame that announces a newly unlocked item by name in its "UnlockedItem_Txt" child.
/// EnemyManager_Scr destroys it when the fight starts.
/// </summary>
public class Unlocked_Scr : MonoBehaviour {

	public void UnlockedFrame_Show(string unlockItem) {

		transform.Find("UnlockedItem_Txt").GetComponent<Text>().text = unlockItem;
		transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
	}
}
