/*
 * A placed blaster with five shots that fires when a zombie reaches its detached target.
 * SetupBlaster must run first: it sets the ammo and lets the target record its parent while still
 * a child of the blaster. Only then do both move under RigidObj.
 */
using UnityEngine;

public class Blaster_Scr : MonoBehaviour
{
    int bAmmo;
    public GameObject blTarget;
    public void SetupBlaster(){
        bAmmo=5;
        blTarget=transform.Find("BLTarget").gameObject;
        blTarget.GetComponent<BLTarget_Scr>().SetUp_Parent();
        this.transform.parent=GameObject.Find("RigidObj").transform;
    }

    public void FireBlast(){
        // Shots count down from 5. Shots one to four play the explosion here, and the fifth goes
        // to Destroy_This, which plays its own.
        bAmmo--;
        Effects_Scr EffSc=GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        EffSc.Create_Effect("S2",blTarget.transform.position);
        EffSc.Create_Effect("HLO_1",blTarget.transform.position);
        EffSc.Create_Effect("BR_B",blTarget.transform.position);
        EffSc.Create_Effect("FD_1",blTarget.transform.position);
        EffSc.Create_Effect("GD_1",blTarget.transform.position);
        EffSc.Create_Effect("DBlast_1",blTarget.transform.position);
        GameObject HeadO=transform.Find("Head").gameObject;
        EffSc.Create_Effect("S2",HeadO.transform.position);
        if(bAmmo>0){
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");}
        if(bAmmo==0){
            Destroy_This();
        }
    }

    void OnTriggerEnter(Collider oth) {
        if(oth.tag=="Zomb"){
            Destroy_This();
        }
    }

    void Destroy_This()
    {
        // The target is put back under the blaster so it is removed with it; a zombie touching the
        // blaster itself also ends here.
        blTarget.transform.parent=this.gameObject.transform;
        GetComponent<BoxCollider>().enabled=false; 
        Effects_Scr EffSc=GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        EffSc.Create_Effect("S2",this.transform.position);
        EffSc.Create_Effect("HLO_1",this.transform.position);
        EffSc.Create_Effect("FD_1",this.transform.position);
        EffSc.Create_Effect("GD_1",this.transform.position);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");
        Destroy(this.gameObject);       
    }
}
