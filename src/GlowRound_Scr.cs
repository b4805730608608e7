/*
 * Start_GlowRound grows the object repeatedly and removes it after about thirty frames' time.
 */
using UnityEngine;

public class GlowRound_Scr : MonoBehaviour
{
    public void Start_GlowRound(){
        Destroy(gameObject, (30 * Time.deltaTime) / Time.timeScale);
        InvokeRepeating("Expland", 0, (0.2f * Time.deltaTime) / Time.timeScale);
    }

    void Expland()
    {
        // Per call x and y gain 0.04 and z gains 0.2, so five calls take a scale of 1,1,1 to
        // 1.2,1.2,2.
        float expandZ = 0.2f;
        float expandXY = 0.04f;
        Vector3 oldSize = this.transform.localScale;
        Vector3 newSize=new Vector3((oldSize.x+expandXY),(oldSize.y+expandXY),(oldSize.z+expandZ));
        this.transform.localScale=newSize;
    }
}
