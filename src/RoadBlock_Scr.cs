/*
 * A roadblock that pushes an entering zombie back 2 units, plays a hit effect and loses a piece;
 * its durability is the number of children under WHealth. With five children the fourth is shown
 * and the first and third destroyed, leaving three. With three, the third is shown and the first
 * two destroyed, leaving one. With one, the shadow and last piece go, the first box collider is
 * switched off, and the object is destroyed after a delay.
 */
using UnityEngine;

public class RoadBlock_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {
            //Desturb Zomb
            oth.transform.position -= oth.transform.forward * 2f;
            GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1", transform.position);

            // Child counts of 2 or 4 match neither inner branch, so such a hit only pushes and
            // plays the effect.
            if (transform.Find("WHealth").transform.childCount > 1)
            {
                if (transform.Find("WHealth").transform.childCount == 5)
                {                 
                    transform.Find("WHealth").transform.GetChild(3).GetComponent<MeshRenderer>().enabled = true;
                    Destroy(transform.Find("WHealth").transform.GetChild(2).gameObject);
                    Destroy(transform.Find("WHealth").transform.GetChild(0).gameObject);
                }
                else if (transform.Find("WHealth").transform.childCount == 3)
                {                  
                    transform.Find("WHealth").transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                    Destroy(transform.Find("WHealth").transform.GetChild(1).gameObject);
                    Destroy(transform.Find("WHealth").transform.GetChild(0).gameObject);                  
                }
            }
            else if (transform.Find("WHealth").transform.childCount == 1)
            {
                Destroy(transform.Find("Shad").gameObject);               
                Destroy(transform.Find("WHealth").transform.GetChild(0).gameObject);

                GetComponents<BoxCollider>()[0].enabled = false;
                // Removed about 50 frames later, about 0.83 s at 60 fps.
                Destroy(gameObject, 50 * Time.deltaTime / Time.timeScale);
            }
        }
    }
}
