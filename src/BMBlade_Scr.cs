/*
 * Handles a released mine blade hitting something; only blades named ReadyBlade react. A Solid hit
 * stops the blade and leaves it in place with its collider and this script off. A zombie hit stops
 * and untags it, deals damage read from the zombie's ZHealth child name and destroys the blade.
 */
using UnityEngine;

public class BMBlade_Scr : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {   if (other.tag=="Solid" && this.name=="ReadyBlade")
        {
            this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            this.gameObject.GetComponent<BMBlade_Scr>().enabled=false;
            this.gameObject.GetComponent<BoxCollider>().enabled=false;
            GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("BD_A",this.transform.position);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate"); 
        }
        else if (other.tag=="Zomb" && this.name=="ReadyBlade")
        {   
            this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            this.gameObject.GetComponent<BoxCollider>().enabled=false;
            this.tag="Untagged";
            this.gameObject.GetComponent<BMBlade_Scr>().enabled=false;
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("ChangeWeap"); 
            // A health name that is not an integer skips the damage.
            string healthStr=other.transform.Find("ZHealth").transform.GetChild(0).transform.name;
            int health;
            if(int.TryParse(healthStr, out health))
            {
                GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(other.gameObject,health,6);
            }
            Destroy(this.gameObject);
        }
    }
}
