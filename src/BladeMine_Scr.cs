/*
 * Detonates the mine when a zombie enters it. It plays the blast effects and sound, then frees
 * each blade in BladesSet as a physics body flying along its own forward, and destroys the mine.
 */
using UnityEngine;

public class BladeMine_Scr : MonoBehaviour
{
   void OnTriggerEnter(Collider oth) {
    if(oth.tag=="Zomb"){
        GetComponent<BoxCollider>().enabled=false;
        Effects_Scr EffSc=GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        EffSc.Create_Effect("S2",this.transform.position);
        EffSc.Create_Effect("HLO_1",this.transform.position);
        EffSc.Create_Effect("BR_B",this.transform.position);
        EffSc.Create_Effect("FD_1",this.transform.position);
        EffSc.Create_Effect("DBlast_2",this.transform.position);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("DroneLift");
        GameObject bladeSet=transform.Find("BladesSet").gameObject;
        bladeSet.transform.position+=transform.up*0.5f;
        int child_count = bladeSet.transform.childCount;
        // Blades are set up while still children, because DetachChildren then clears their parent
        // links. Detaching lets them outlive the mine's Destroy. Each is renamed ReadyBlade so
        // BMBlade_Scr reacts to it.
        for (int i = 0; i < child_count; i++)
        {
            GameObject child = bladeSet.transform.GetChild(i).gameObject;
            child.name="ReadyBlade";
            Rigidbody rb = child.AddComponent<Rigidbody>();
            rb.useGravity = false;
            rb.mass = 0.02f;
            rb.AddForce(child.transform.forward * 7);
            child.GetComponent<BMBlade_Scr>().enabled=true;
            Destroy(child, (300 * Time.deltaTime) / Time.timeScale);
        }
        bladeSet.transform.DetachChildren();
        Destroy(this.gameObject);
   }
  }
}
