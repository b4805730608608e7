using UnityEngine;

/// <summary>
/// Grows a joystick frame or handle by growSize about its position when the fight starts. The
/// GUITexture's pixel rect grows too, so the touch area still matches the picture.
/// </summary>
public class GUIAspectRatioScale : MonoBehaviour {

	public float growSize = 1.5f;

	public void NewGrowSize() {

		transform.localScale = transform.localScale * growSize;
		GUITexture gui = GetComponent<GUITexture>();
		gui.pixelInset = new Rect(gui.pixelInset.x * growSize, gui.pixelInset.y * growSize, gui.pixelInset.width * growSize, gui.pixelInset.height * growSize);
	}
}
