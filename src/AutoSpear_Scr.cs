/*
 * Sets up a spear turret's trigger zone and launches a spear at each zombie that enters it.
 * OnTriggerEnter clones the Spear child, pushes it forward under physics and steps the object name
 * from Autospear_1 to Autospear_4. At that last step the turret disarms and is destroyed shortly
 * after.
 */
using UnityEngine;

public class AutoSpear_Scr : MonoBehaviour
{
    /// <summary>
    /// Like the auto-gun setup but with a 10 unit reach.
    /// </summary>
    public void SetUp_Target(){
        float maxDist=10;
        Transform target=transform.Find("Target").transform;
        Ray ray=new Ray(target.transform.position, target.transform.forward);
        RaycastHit hit;
        // On a tagged hit, Target is moved back from the hit point by half its distance from the
        // turret and stretched in z by that distance minus one.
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
            print("Here");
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
        // Depth is floored at 0.01 when a near hit leaves z scale at or below zero.
        if(target.transform.localScale.z>0){bc.size=target.transform.localScale;}
        else{bc.size=new Vector3(target.transform.localScale.x,target.transform.localScale.y,0.01f);}
        bc.center=target.transform.localPosition;
    }

    void OnTriggerEnter(Collider oth) {
        if(oth.tag=="Zomb"){
        if(this.name!="Autospear_4"){
            GameObject spearTemplate = transform.Find("Spear").gameObject;
            GameObject spear = Instantiate(spearTemplate);
            spear.name="usedSpear";
            // The clone flies as usedSpear with its collider on and a light, gravity-free body, so
            // a force of 15 along the turret's forward sends it straight out. SpearFly_Scr is
            // enabled on it, and it is removed after about forty frames' time.
            spear.GetComponent<BoxCollider>().enabled=true;
            spear.transform.SetPositionAndRotation(spearTemplate.transform.position,spearTemplate.transform.rotation);
            Rigidbody rb = spear.AddComponent<Rigidbody>();
            rb.useGravity = false;
            rb.mass = 0.02f;
            rb.AddForce(transform.forward *15);
            spear.GetComponent<SpearFly_Scr>().enabled=true;
            Destroy(spear, (40 * Time.deltaTime) / Time.timeScale);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Gun");
            // Three zombie contacts take Autospear_1 to Autospear_4; other names never advance and
            // never disarm.
            switch(this.name){
                case "Autospear_1":
                this.name="Autospear_2";
                break;
                case "Autospear_2":
                this.name="Autospear_3";
                break;
                case "Autospear_3":
                this.name="Autospear_4";
                break;
            }
            if(this.name=="Autospear_4"){
                // The trigger, spear model and target are all turned off at once, so no further
                // spears fire during the delay before removal.
                GetComponent<BoxCollider>().enabled=false;
                transform.Find("Spear").gameObject.SetActive(false);
                transform.Find("Target").gameObject.SetActive(false);
                Invoke("DestroyThis", (50 * Time.deltaTime) / Time.timeScale);
            }
            }
        }
    }

    void DestroyThis(){
        Destroy(this.gameObject); 
    }
}
