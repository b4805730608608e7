/*
 * A spear that impales zombies and counts its kills by renaming itself. Each hit records the
 * zombie's pose, disables its collider, has EnemyManager_Scr respawn it, and leaves a copy of one
 * of two corpse templates at that pose, parented to the spear. Starting from Spear_1, three hits
 * rename it to Spear_4; from then on it ignores zombies and is removed after a delay.
 */
using UnityEngine;

public class Spear_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb" && name != "Spear_4")
        {
            //Grab the movements of the zomb
            Vector3 zombPos = oth.transform.position;
            // The pose is read before RespawnZomb is called, so the corpse is placed where the
            // zombie stood when struck, whatever RespawnZomb does to it.
            Quaternion zombRot = oth.transform.rotation;

            //disable collider
            oth.gameObject.GetComponent<BoxCollider>().enabled = false;
            //Respawn the zomb
            GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().RespawnZomb(oth.gameObject);
            
            //Spawn in an animator for the corpse
            int rand = Random.Range(0, 2);
            // Integer Random.Range(0, 2) yields 0 or 1, so each template is picked about half the
            // time.
            GameObject zAnim = null;
            if (rand == 0)
            {
                zAnim = GameObject.Find("ZAnim_1");
            }
            else if (rand == 1)
            {
                zAnim = GameObject.Find("ZAnim_2");
            }
            GameObject obj = Instantiate(zAnim);            
            obj.transform.SetPositionAndRotation(zombPos, zombRot);
            // Parented corpses move with the spear and are destroyed along with it.
            obj.transform.parent = gameObject.transform;

            switch (name)
            {
                case "Spear_1": name = "Spear_2"; break;
                case "Spear_2": name = "Spear_3"; break;
                case "Spear_3": name = "Spear_4"; break;
            }

            // Only the third hit reaches this name; removal follows about 50 frames later.
            if (name == "Spear_4")
            {
                //Destroy the spear
                Invoke("DestroyThis", 50 * Time.deltaTime / Time.timeScale);
            }
        }
    }

    void DestroyThis()
    {
        Destroy(gameObject);
    }
}
