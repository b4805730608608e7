/*
 * Removes the bait on zombie contact and has EnemyManager give new goals to zombies whose NpcGoal
 * child has the bait's name.
 */
using UnityEngine;

public class Bait_Scr : MonoBehaviour
{
   void OnTriggerEnter(Collider oth) {
    if(oth.tag=="Zomb"){
        GetComponent<BoxCollider>().enabled=false;
        tag="Untagged";
    // Destroy is deferred to the end of the frame, so the bait's name is still readable in the
    // loop below.
    Destroy(this.gameObject); 
    GameObject[] ZnList = GameObject.FindGameObjectsWithTag ("Zomb"); 
    for(int i=0;i<ZnList.Length;i++){
        if(ZnList[i].transform.Find("NpcGoal").transform.GetChild(0).name==this.gameObject.name){   
            GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().Get_Goal(ZnList[i]);}
        }
     }
   }
}
