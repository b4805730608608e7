using UnityEngine;

public class SpearFly_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Solid")
        {
            // On hitting a solid the spear stops and its script and collider are turned off,
            // leaving it stuck in place.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            gameObject.GetComponent<SpearFly_Scr>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else if (other.tag == "Zomb")
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // The zombie's collider is off before respawn so it cannot trigger other traps on the
            // way.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;

            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<SpearFly_Scr>().enabled = false;

            //Spawn in green blood to cover the zomb and look at the player so that it always
            //shows blood from the player
            GameObject blood1 = GameObject.Instantiate(GameObject.Find("GreenBlood2"));
            blood1.transform.position = other.transform.position;
            // Facing the blood toward the player keeps the splash visible from the player's side.
            blood1.transform.LookAt(GameObject.Find("Player").transform);

            Destroy(blood1, 50 * Time.deltaTime / Time.timeScale);

            //Spawn in the second blood particle on the floor
            GameObject blood2 = GameObject.Instantiate(GameObject.Find("FloorBlood"));
            //Place the blood on the floor
            blood2.transform.position = new Vector3(transform.position.x, GameObject.Find("Floor").transform.position.y,
            transform.position.z);
            //Rotate the blood spawns a little for realism
            int randNum = Random.Range(0, 4);
            float yawDegrees = 0;

            // Adds a random quarter turn; 360 looks the same as 0, so there are four distinct
            // looks.
            switch (randNum)
            {
                case 0: yawDegrees = 90f; break;
                case 1: yawDegrees = 180f; break;
                case 2: yawDegrees = 270f; break;
                case 3: yawDegrees = 360f; break;
            }

            blood2.transform.Rotate(0, yawDegrees, 0);

            // Floor blood lasts twenty times longer than the splash, e.g. 20 seconds against 1 at
            // 0.02 seconds per frame.
            Destroy(blood2, 1000 * Time.deltaTime / Time.timeScale);

            //Respawn the zomb and destroy the spear
            GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().RespawnZomb(other.gameObject);
            Destroy(gameObject);
        }
    }
}
