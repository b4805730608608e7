using UnityEngine;

/// <summary>
/// Aiming line with a 40 unit reach.
/// </summary>
public class Sniper_Scr : MonoBehaviour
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
            // Only starts the repeating draw when the halo is off, so repeated StartRay does
            // nothing. A miss also turns the halo off, so a draw still running is stopped first.
            if(snHalo.GetComponent<Behaviour>().enabled==false){
                snHalo.GetComponent<Behaviour>().enabled=true;
                CancelInvoke("ShowRay");
                InvokeRepeating("ShowRay",0.0f, (10 * Time.deltaTime) / Time.timeScale);
            }
        }
        else if(_state=="StopRay"){
            // CancelInvoke with no name stops every invoke on this component.
            CancelInvoke();
            snHalo.GetComponent<Behaviour>().enabled=false;
            Vector3 pos=new Vector3(0,0,0);
            lrend.SetPosition(0, pos);
        }
    }

    void ShowRay()
    {
        float maxDist=40;
        Ray ray=new Ray(snRay.transform.position, snRay.transform.forward);
        RaycastHit hit;
        if(Physics.Raycast (ray, out hit, maxDist)){
            // Hits on objects with an empty tag leave the line unchanged.
            if(hit.collider.tag!=""){
                float dist = Vector3.Distance(snRay.transform.position,hit.point);
                Vector3 pos=new Vector3(0,0,dist);
                lrend.SetPosition(0, pos);
                snHalo.transform.position = hit.point;
                snHalo.GetComponent<Behaviour>().enabled=true;
            }
        }
        else if(!Physics.Raycast (ray, out hit, maxDist)){
            Vector3 pos=new Vector3(0,0,maxDist);
            lrend.SetPosition(0, pos);
            // With no hit the halo is hidden rather than moved, until the next tagged hit.
            snHalo.GetComponent<Behaviour>().enabled=false;
        }
    }
}
