/*
 * One spike in a group. A zombie touching it has its durability read from the name of its ZHealth
 * child, and that value is passed with 6 to EnemyManager_Scr.ReduceHealth. The spike is then used
 * up: while siblings remain it destroys itself, and the last one hides and disables itself and
 * destroys its grandparent, the whole trap, after a delay.
 */
using UnityEngine;

public class SpikeF_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {
            //Get durability of zomb
            string healthStr = oth.transform.Find("ZHealth").transform.GetChild(0).transform.name;
            int hNum;

            if (int.TryParse(healthStr, out hNum) == true)
            {
                //Reduce durability of Zombie
                GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(oth.gameObject, hNum, 6);
            }

            // childCount includes this spike, so a count above one means siblings remain.
            if (transform.parent.childCount > 1)
            {
                Destroy(gameObject);
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<MeshRenderer>().enabled = false;

                Destroy(transform.parent.transform.parent.gameObject, 50 * Time.deltaTime / Time.timeScale);
            } 
        }              
    }
}
