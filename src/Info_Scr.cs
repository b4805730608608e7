/*
 * Shows a short message on this object's Text with the InfoBkg image behind it, then hides both
 * after 100 frames' worth of time. Example: at 60 fps and timeScale 1, that is about 1.67 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info_Scr : MonoBehaviour
{
    private float t_scale;
    public Text infoText;
    public Image infoBkg;

    // Use this for initialization
    void Start ()
    {
        // Only the divisor of the message delay is captured; Time.deltaTime still follows the
        // current timeScale.
        t_scale = Time.timeScale;
        infoText = gameObject.GetComponent<Text>();
        infoBkg = GameObject.Find("InfoBkg").GetComponent<Image>();
        infoText.enabled = false;
        infoBkg.enabled = false;
    }

    public void ShowInfo(string _info)
    {
        // Cancels the pending hide so a new message gets its full time; ShowExit skips this, so an
        // earlier timer can hide its text sooner.
        CancelInvoke();
        infoText.text = _info;
        infoText.enabled = true;
        infoBkg.enabled = true;
        Invoke("ClearInfo", 100.0f * Time.deltaTime / t_scale);
    }

    public void ShowExit()
    {
        infoText.enabled = true;
        infoBkg.enabled = true;
        infoText.text = "PRESS AGAIN TO EXIT ARENA";
        Invoke("ClearInfo", 100.0f * Time.deltaTime / t_scale);
    }

    private void ClearInfo()
    {
        infoText.text = string.Empty;
        infoText.enabled = false;
        infoBkg.enabled = false;
    }
}
