/*
 * Drives a dog that chases random zombie-tagged objects, bites them on contact and, after enough
 * bites, falls over and is removed. LegendDog_Start must run first: it caches child parts and
 * audio, picks a target and starts a repeating Search that steps the dog toward it. A bite swaps
 * the Walk child for Attack, fires a bolt and schedules Restart_Walk, which picks a new target and
 * restarts Search. Pending invokes are cancelled before each new loop is set up, so a stale Search
 * does not run beside a new one.
 */
using UnityEngine;

public class LegendDog_Scr : MonoBehaviour
{
    private float t_scale;
    private GameObject walk;
    private GameObject attack;
    private AudioEffects_Scr audioEffects_Scr;
    private Transform targ;
    private Transform hipTrans;
    private Vector3 startPos;
    private int killAmnt;
    private float maxSpd;
    private float spd;

    public void LegendDog_Start()
    {
        t_scale = Time.timeScale;
        walk = transform.Find("Walk").gameObject;
        attack = transform.Find("Attack").gameObject;
        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
        targ = null;
        hipTrans = walk.transform.Find("Hip").transform;
        startPos = transform.position;
        // Integer Random.Range excludes the upper bound, so the dog bites 10 to 19 times, and the
        // next contact after that knocks it down.
        killAmnt = Random.Range(10, 20);

        maxSpd = 10f;
        // Float Random.Range includes both ends, so the first chase runs at 10 to 20; after the
        // first bite spd is set to maxSpd and stays there.
        spd = Random.Range(maxSpd, 20f);
        attack.SetActive(false);
        Get_NewTarget();

        // The bark comes about 30 frames after start, about 0.5 s at 60 fps.
        Invoke("StartBark", 30 * Time.deltaTime / t_scale);
    }

    void StartBark()
    {
        //Audio Effect ---------
        audioEffects_Scr.PlayEffect("Bark");
    }

    /// <summary>
    /// When the target has been destroyed, Unity's null check makes targ equal null, so the old
    /// loop is cancelled and a fresh target is chosen.
    /// </summary>
    void Search()
    {
        if (targ != null)
        {
            //Look at the target and move towards it
            transform.LookAt(targ);
            // Uses the dog's spawn height, so it slides on a flat plane even when the target
            // stands higher or lower.
            Vector3 destin = new Vector3(targ.position.x, startPos.y, targ.position.z);
            // Each call moves at most spd times the frame time; at spd 10 and 60 fps that is about
            // 0.17 units.
            transform.position = Vector3.MoveTowards(transform.position, destin, spd * Time.deltaTime / t_scale);

            MoveLegs();
        }
        else if(targ == null)
        {
            CancelInvoke();
            Get_NewTarget();
        }      
    }

    void Get_NewTarget()
    {
        CancelInvoke();
        targ = null;
        GameObject[] zombs = GameObject.FindGameObjectsWithTag("Zomb");
        // With no zombies, targ stays null, and the next Search cancels and retries, so the dog
        // idles and polls each interval.
        if (zombs.Length > 0) { targ = zombs[Random.Range(0, zombs.Length)].transform; }
        // Search moves a frame's step per call, so it repeats about every frame.
        InvokeRepeating("Search", Time.deltaTime / t_scale, Time.deltaTime / t_scale);
    }

    /// <summary>
    /// Fakes a gait using the hip's first two children. Their names are the only record of which
    /// leg is ahead, so each call swaps the names and moves one leg forward and the other back by
    /// 0.12 along the dog's facing. Successive calls rock the legs back and forth; if neither name
    /// matches, nothing moves.
    /// </summary>
    public void MoveLegs()
    {
        Transform leg1 = hipTrans.GetChild(0).transform;
        Transform leg2 = hipTrans.GetChild(1).transform;
        float legStep = 0.12f;

        if (leg1.name == "Leg1") // Check if leg1 is the named Leg1 and then rename them and do what is inside the braces
        {
            leg1.name = "Leg2";
            leg2.name = "Leg1";

            leg1.transform.position += transform.forward * legStep;
            leg2.transform.position -= transform.forward * legStep;
        }
        else if(leg1.name == "Leg2")
        {
            leg1.name = "Leg1";
            leg2.name = "Leg2";

            leg1.transform.position -= transform.forward * legStep;
            leg2.transform.position += transform.forward * legStep;
        }
    }

    void Fire()
    {
        GameObject bolt = transform.Find("Bolt").gameObject;
        GameObject clone = GameObject.Instantiate(bolt);
        clone.name = "Destroy";
        clone.tag = "Bolt";
        Transform boltTrans = bolt.transform;
        clone.transform.SetPositionAndRotation(boltTrans.position, boltTrans.rotation);
        clone.transform.SetParent(GameObject.Find("RigidObj").transform, true);
        clone.GetComponent<Bolt_scr>().enabled = true;

        //Occasionally bark
        int randNum = Random.Range(0, 3);
        if (randNum == 0)
        {
            audioEffects_Scr.PlayEffect("Bark");
        }
    }

    private void OnTriggerEnter(Collider oth)
    {
        // Bites only while in trigger mode with the Walk pose showing, so contacts during the
        // attack pose or after the fall are ignored.
        if(oth.gameObject.tag == "Zomb" && GetComponent<BoxCollider>().isTrigger && walk.activeSelf == true)
        {
            if(killAmnt > 0)
            {
                killAmnt--;
                spd = maxSpd;
                CancelInvoke();
                Fire();
                walk.SetActive(false);
                attack.SetActive(true);
                // Walking resumes about 30 frames later; until then the Walk check above blocks
                // further bites.
                Invoke("Restart_Walk", 30 * Time.deltaTime / t_scale);
            }
            else if(killAmnt == 0)
            {
                // Turning off the trigger and enabling gravity hands the body to physics, so the
                // force and torque below make it tumble.
                gameObject.GetComponent<BoxCollider>().isTrigger = false;
                CancelInvoke();
                GetComponent<Rigidbody>().useGravity = true;

                //Rigidbody component forces on the dog
                transform.GetComponent<Rigidbody>().AddForce(Vector3.back * 800f);
                transform.GetComponent<Rigidbody>().AddTorque(-transform.forward * 200f);

                //Remove animation properties
                GetComponent<LegendDog_Scr>().enabled = false;

                //Remove shadows
                if (transform.Find("Shad") != null)
                {
                    Destroy(transform.Find("Shad").gameObject);
                }

                //Create blood particle and set the particle to parent
                GameObject bloodPart = GameObject.Find("BloodPart");

                // The blood particle is pointed opposite the dog's up direction.
                GameObject objClone = Instantiate(bloodPart, transform.position,
                    Quaternion.LookRotation(-transform.up));

                // Parenting keeps the particle on the falling body.
                objClone.transform.SetParent(transform, true);

                //Destroy blood shower particle in order to show fall down animation
                Destroy(objClone, 100 * Time.deltaTime / t_scale);

                //Destroy the game object
                Destroy(gameObject, 200 * Time.deltaTime / t_scale);
            }
        }
    }

    void Restart_Walk()
    {
        attack.SetActive(false);
        walk.SetActive(true);
        Get_NewTarget();
    }
}
