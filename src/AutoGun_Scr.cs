/*
 * Makes a placed auto-gun into a trigger zone that shoots zombies entering it. SetUp_Target
 * stretches the Target child along a ray and adds a trigger BoxCollider of its size, and
 * Reset_Target removes that trigger and reruns setup. The object's name, Autogun_1 to Autogun_4,
 * counts the shots.
 */
using UnityEngine;

public class AutoGun_Scr : MonoBehaviour
{
    public void SetUp_Target(){
        float maxDist=20;
        Transform target=transform.Find("Target").transform;
        Ray ray=new Ray(target.transform.position, target.transform.forward);
        RaycastHit hit;
        // On a tagged hit, Target and TargHalo move to the hit point. Target then moves back along
        // its forward by half its distance from the gun, and its z scale grows by that distance
        // minus one. Example: a hit 8 units away with z scale 0.024 moves Target back 4 units and
        // sets its z scale to 7.024.
        if(Physics.Raycast (ray, out hit, maxDist)){
            if(hit.collider.tag!=""){
                target.gameObject.transform.position=hit.point;
                transform.Find("TargHalo").transform.position=hit.point;
                float dist = Vector3.Distance(transform.position,target.position);
                float half=dist/2;
                target.transform.position-=target.transform.forward*half;
                target.transform.localScale=new Vector3(target.transform.localScale.x,
                target.transform.localScale.y,target.transform.localScale.z+dist-1); 
            }
        }
        else if(!Physics.Raycast (ray, out hit, maxDist)){
            target.transform.position+=(target.transform.forward*maxDist);
            transform.Find("TargHalo").transform.position=target.transform.position;
            float dist = Vector3.Distance(transform.position,target.position);
            float half=dist/2;
            target.transform.position-=target.transform.forward*half;
            target.transform.localScale=new Vector3(target.transform.localScale.x,
                target.transform.localScale.y,target.transform.localScale.z+dist-1); 
        }
        BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();
        bc.isTrigger=true;
        // A short reach leaves z scale at or below zero, such as 0.024 + 0.5 - 1 = -0.476, so the
        // trigger depth falls back to 0.01.
        if(target.transform.localScale.z>0){bc.size=target.transform.localScale;}
        else{bc.size=new Vector3(target.transform.localScale.x,target.transform.localScale.y,0.01f);}
        bc.center=target.transform.localPosition;
    }

    public void Reset_Target(){
        CancelInvoke();
        // Index 1 expects the gun's own collider first and the SetUp_Target trigger second.
        Destroy(GetComponents<BoxCollider>()[1]);
        Transform target=transform.Find("Target").transform;
        target.transform.localScale=new Vector3(target.localScale.x,target.localScale.y,0.024f); 
        target.position=transform.Find("TargetStart").transform.position;
        transform.Find("TargHalo").transform.position=transform.Find("TargetStart").transform.position;
        // Destroy takes effect at the end of the frame, so setup waits about one frame's duration
        // before adding a new trigger.
        Invoke("SetUp_Target",(1 * Time.deltaTime) / Time.timeScale);
    }

    void OnTriggerEnter(Collider oth) {
        if(oth.tag=="Zomb"){
        if(this.name!="Autogun_4"){
            Vector3 vectHit=oth.transform.position;
            // Zombie health is the name of the first child under ZHealth; a non-integer name skips
            // the damage but still shows the flash and plays the sound.
            string healthStr=oth.transform.Find("ZHealth").transform.GetChild(0).transform.name;
            int health;
            if(int.TryParse(healthStr, out health))
            {
                GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(oth.gameObject,health,6);
            }
            GameObject flashTemplate=transform.Find("GunF").gameObject;
            Vector3 pos=flashTemplate.transform.position;
            Quaternion rot=flashTemplate.transform.rotation;
            GameObject flash=Instantiate(flashTemplate);
            flash.transform.SetPositionAndRotation(pos,rot);
            flash.transform.parent=transform;
            flash.transform.Find("Flash_1").gameObject.GetComponent<MeshRenderer>().enabled=true;
            flash.transform.Find("Flash_2").gameObject.GetComponent<MeshRenderer>().enabled=true;
            flash.transform.Find("Flash_3").gameObject.GetComponent<MeshRenderer>().enabled=true;
            Destroy(flash, (30 * Time.deltaTime) / Time.timeScale);
            GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("ZRed_1",vectHit);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Gun");
            // Starting at Autogun_1, the third hit reaches Autogun_4 and removes the gun; any
            // other name never advances.
            switch(this.name){
                case "Autogun_1":
                this.name="Autogun_2";
                break;
                case "Autogun_2":
                this.name="Autogun_3";
                break;
                case "Autogun_3":
                this.name="Autogun_4";
                break;
            }
            if(this.name=="Autogun_4"){
                DestroyThis();
            }
            }
        }
    }

    void DestroyThis(){
        transform.Find("Target").gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled=false;
        Effects_Scr EffSc=GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        EffSc.Create_Effect("S2",this.transform.position);
        EffSc.Create_Effect("HLO_1",this.transform.position);
        EffSc.Create_Effect("FD_1",this.transform.position);
        Destroy(this.gameObject); 
    }
}
