/*
 * A wall that damages each zombie entering it and loses one LWHealth child per contact, removing
 * itself when only one is left.
 */
using UnityEngine;

public class LazerWall_Scr : MonoBehaviour
{
    void OnTriggerEnter(Collider oth) {
        if(oth.tag=="Zomb"){
            string healthStr=oth.transform.Find("ZHealth").transform.GetChild(0).transform.name;
            int health;
            if(int.TryParse(healthStr, out health))
            {
                // The effect and the zhit sound only play when the zombie's health name parses.
                GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(oth.gameObject,health,6);
                GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S2",this.transform.position);
                GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("zhit");
            }
            // Wall health is the child count. With three children, the first two contacts each
            // remove one, and the third finds one left and destroys the wall.
            if(transform.Find("LWHealth").transform.childCount>1){
                Destroy(transform.Find("LWHealth").transform.GetChild(0).gameObject);
            }
            else if(transform.Find("LWHealth").transform.childCount==1){
                GetComponents<BoxCollider>()[0].enabled=false;
                GetComponents<BoxCollider>()[1].enabled=false;
                transform.Find("LWHealth").transform.GetChild(0).transform.GetComponent<MeshRenderer>().enabled=false;
                Destroy(this.gameObject);
            }
        }
    }
}
