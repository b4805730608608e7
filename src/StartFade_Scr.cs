/*
 * Centers itself on ScreenCenter_Pos, then grows x and y by 0.2 each frame and destroys itself
 * once x is 20 past its start, about 100 frames.
 */
using UnityEngine;

public class StartFade_Scr : MonoBehaviour {

	Vector3 startScale;

	void Start() {

		startScale = transform.localScale;
		transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
	}

	void Update() {
	
		if(transform.localScale.x < startScale.x + 20) {
		
			transform.localScale = new Vector3(transform.localScale.x + 0.2f, transform.localScale.y + 0.2f, transform.localScale.z);
			
		}else {
		
			Destroy(gameObject);	
		}
	}
}
