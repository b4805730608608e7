/*
 * Draws an aiming line of up to 7 units with a halo at its end. StartRay starts a repeating
 * ShowRay roughly every ten frames' time. StopRay cancels it, hides the halo and collapses the
 * line.
 */
using UnityEngine;

public class HG_Scr : MonoBehaviour
{
    Transform snRay;
    LineRenderer lrend;
    GameObject snHalo;
    void Awake()
    {
        snRay=transform.Find("SnRay").transform;
        lrend=transform.Find("SnLine").GetComponent<LineRenderer>();
        snHalo=transform.Find("SnHalo").gameObject;
        snHalo.GetComponent<Behaviour>().enabled=false;
    }

    public void Ray_State(string _state)
    {
        if(_state=="StartRay"){
            // The halo's enabled flag doubles as the running flag, so repeated StartRay calls do
            // not stack invokes.
            if(snHalo.GetComponent<Behaviour>().enabled==false){
                snHalo.GetComponent<Behaviour>().enabled=true;
                InvokeRepeating("ShowRay",0.0f, (10 * Time.deltaTime) / Time.timeScale);
            }
        }
        else if(_state=="StopRay"){
            CancelInvoke();
            snHalo.GetComponent<Behaviour>().enabled=false;
            Vector3 pos=new Vector3(0,0,0);
            lrend.SetPosition(0, pos);
        }
    }

    void ShowRay()
    {
        float maxDist=7;
        Ray ray=new Ray(snRay.transform.position, snRay.transform.forward);
        RaycastHit hit;
        if(Physics.Raycast (ray, out hit, maxDist)){
            // The line's first point is set at the hit distance along z; a hit on an object with
            // an empty tag leaves line and halo as they were.
            if(hit.collider.tag!="") {
                float dist = Vector3.Distance(snRay.transform.position,hit.point);
                Vector3 pos=new Vector3(0,0,dist);
                lrend.SetPosition(0, pos);
                snHalo.transform.position = hit.point;
            }
        }
        else if(!Physics.Raycast (ray, out hit, maxDist)){
            Vector3 pos=new Vector3(0,0,maxDist);
            lrend.SetPosition(0, pos);
            snHalo.transform.position=ray.GetPoint(maxDist);
        }
        
    }
}
