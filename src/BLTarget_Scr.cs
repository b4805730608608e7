/*
 * A blaster's aiming target, kept under RigidObj, that makes its recorded blaster fire whenever a
 * zombie enters it.
 */
using UnityEngine;

public class BLTarget_Scr : MonoBehaviour
{
    Transform blaster;
    public void SetUp_Parent(){
        blaster=this.transform.parent.transform;
        this.transform.parent=null;
        this.transform.parent=GameObject.Find("RigidObj").transform;
    }
    void OnTriggerEnter(Collider oth) {
        if(oth.tag=="Zomb"){
            blaster.GetComponent<Blaster_Scr>().FireBlast();
        }
    }
}
