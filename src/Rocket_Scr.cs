/*
 * Shows an aiming line of up to 10 units with a halo where it ends, refreshed by ShowRay on a
 * repeating invoke between StartRay and StopRay.
 */
using UnityEngine;

public class Rocket_Scr : MonoBehaviour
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
            // Enabling the halo marks the ray as running, so a second StartRay is ignored until
            // StopRay turns it off.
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
        float maxDist=10;
        Ray ray=new Ray(snRay.transform.position, snRay.transform.forward);
        RaycastHit hit;
        if(Physics.Raycast (ray, out hit, maxDist)){
            // On a tagged hit, the first line point moves out to the hit distance on z and the
            // halo moves to the hit point. A miss extends the line to the full 10 and places the
            // halo at the ray's end.
            if(hit.collider.tag!=""){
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
