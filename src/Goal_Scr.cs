/*
 * Ends the round when an object tagged Zomb enters this trigger. It reports Lose to PlayerManager,
 * zooms the main camera onto this goal, moves the matching Dead_ object here, and removes both the
 * intruder and the goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goal_Scr : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Zomb")
        {
            // Clearing the tag stops tag-based lookups later this frame from finding an object
            // that Destroy removes only after the frame.
            this.tag = "Untagged";
            GameObject.Find("LevelManager").GetComponent<PlayerManager>().PlayerState("Lose");
            GameObject.Find("MainCamera").transform.LookAt(this.transform);
            GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView = 6.00f;

            if(this.name == "Goal_OfficeMan1")
            {
                GameObject.Find("Dead_OfficeMan1").transform.position = this.transform.position;
            }
            else if(this.name == "Goal_OfficeMan2")
            {
                GameObject.Find("Dead_OfficeMan2").transform.position = this.transform.position;
            }
            else if(this.name == "Goal_OfficeMan3")
            {
                GameObject.Find("Dead_OfficeMan3").transform.position = this.transform.position;
            }
            else if (this.name == "Goal_Farmer1")
            {
               GameObject.Find("Dead_Farmer1").transform.position = this.transform.position;
            }

            Destroy(other.gameObject);
            Destroy(this.gameObject);
        }
    }
}
