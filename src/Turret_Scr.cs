/*
 * A turret that sweeps its head back and forth, casting a ray, until the ray meets a zombie, then
 * fires on a timer until its ammunition runs out or the target is lost. StartTurret must be called
 * first to set ammo, sweep limits and cached children. StartCheck resets the head and starts the
 * repeating Rotate sweep, which casts the ray each step through CheckTarg. When CheckTarg sees a
 * zombie it stops the sweep and starts FireTurr, which calls StartCheck to resume sweeping when
 * its ray misses or finds a zombie already at zero; a LineRenderer and a halo mark where the ray
 * ends.
 */
using UnityEngine;

public class Turret_Scr : MonoBehaviour
{
    private int tAmmo;
    private bool left;
    /// <summary>
    /// Number of steps in one full sweep from one side to the other; at 2 degrees per step, about
    /// 100 degrees.
    /// </summary>
    private int maxCount;
    /// <summary>
    /// Steps left in the current direction. It starts at 25, half of maxCount, so the first sweep
    /// runs from the centre to one side.
    /// </summary>
    private int count;
    private Transform head;
    private GameObject snHalo;
    private LineRenderer lrend;
    private GameObject target;
    private float dist;
    private float rotAmnt;
    /// <summary>
    /// Interval between sweep steps, expressed in frames of the current frame time.
    /// </summary>
    private float stepFrames;
    private Quaternion startRot;

    public void StartTurret()
    {
        tAmmo = 50;
        left = true;
        maxCount = 50;
        count = 25;
        head = transform.Find("Head");
        snHalo = head.transform.Find("SnHalo").gameObject;
        lrend = head.transform.Find("SnLine").GetComponent<LineRenderer>();
        target = null;
        dist = 10;
        rotAmnt = 2;
        stepFrames = 2f;
        // World rotation captured at start and used to re-centre the head.
        startRot = head.transform.rotation;

        StartCheck();
    }

    void StartCheck()
    {
        // Cancels FireTurr as well as any old sweep, so only the new sweep runs.
        CancelInvoke();
        snHalo.GetComponent<Behaviour>().enabled = false;
        target = null;
        left = true;
        count = 25;
        head.transform.rotation = startRot;
        // At 60 fps the interval is 2/60 s, about 30 sweep steps per second.
        InvokeRepeating("Rotate", 0f, stepFrames * Time.deltaTime / Time.timeScale);
    }

    void Rotate()
    {
        // Whenever a call begins with count at 25, the midpoint of a full sweep, the head snaps
        // back to its start rotation, so each sweep is re-centred there.
        if(count == 25)
        {
            head.transform.rotation = startRot;
        }

        count--;
        CheckTarg();

        if(left == true)
        {
            if (count > 0)
            {
                head.transform.Rotate(0, -rotAmnt, 0);
            }
            else
            {
                left = false;
                count = maxCount;
            }
        }
        // Not an else: on the call that ends a left sweep this block also runs and turns the head
        // one step right with the fresh count of 50.
        if(left == false)
        {
            if (count > 0)
            {
                head.transform.Rotate(0, rotAmnt, 0);
            }
            else
            {
                left = true;
                count = maxCount;
            }           
        }
    }

    void CheckTarg()
    {
        Ray r = new Ray(head.position, head.forward);
        RaycastHit hit;

        if (Physics.Raycast(r, out hit, dist))
        {
            float newDist = Vector3.Distance(head.position, hit.point);
            // Point 0 is placed at the hit distance along z, so the drawn beam ends where the ray
            // stopped.
            Vector3 lzero = new Vector3(0, 0,  newDist);
            lrend.SetPosition(0, lzero);
            snHalo.transform.position = hit.point;

            if (hit.collider.tag == "Zomb")
            {
                // Stops the sweep, but the current Rotate call still finishes and may turn the
                // head one more step; FireTurr re-aims with LookAt anyway.
                CancelInvoke("Rotate");
                target = hit.collider.gameObject;
                // Fires every 20 frames' worth of time, about every 0.33 s at 60 fps.
                InvokeRepeating("FireTurr", 0f, 20 * Time.deltaTime / Time.timeScale);
            }
        }
        else if(!Physics.Raycast(r, out hit, dist))
        {
            // With nothing within dist, the beam is drawn at full length and the halo sits at the
            // ray's far end.
            Vector3 lzero = new Vector3(0, 0, dist);
            lrend.SetPosition(0, lzero);
            snHalo.transform.position = r.GetPoint(dist);
        }
    }

    /// <summary>
    /// A zombie that reaches the turret destroys it.
    /// </summary>
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {          
            Destroy_This();
        }
    }

    void FireTurr()
    {
        // Ammo drops on every call, including calls that find no target and return to sweeping; 50
        // calls at 60 fps take about 17 s.
        tAmmo--;

        if (target != null)
        {
            // Aims straight at the target before casting, so the ray follows a moving zombie.
            head.LookAt(target.transform);

            Ray r = new Ray(head.position, head.forward);
            RaycastHit hit;

            if (Physics.Raycast(r, out hit, dist))
            {
                if (hit.collider.tag == "Zomb")
                {
                    // The zombie in the line of fire is the one shot, even if another was aimed at.
                    target = hit.collider.gameObject;
                    float newDist = Vector3.Distance(head.position, hit.point);
                    Vector3 lzero = new Vector3(0, 0, newDist);
                    lrend.SetPosition(0, lzero);
                    snHalo.transform.position = hit.point;

                    if (hit.collider.tag == "Zomb")
                    {
                        //Get durability of zomb and if it is 0, look for a new target
                        string healthStr = target.transform.Find("ZHealth").transform.GetChild(0).transform.name;
                        int hNum;
                        if (int.TryParse(healthStr, out hNum) == true)
                        {
                            // hNum is the value read before this shot, so a zombie brought to zero
                            // now is only given up on the next call.
                            if (hNum > 0)
                            {
                                //Reduce durability of Zombie
                                GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().ReduceHealth(target.gameObject, hNum, 1);
                                GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S1", target.transform.position);
                            }
                            if(hNum == 0)
                            {
                                StartCheck();
                            }
                        }
                        
                    }
                }
                // Something else stands in the line of fire: back to sweeping.
                else
                {
                    StartCheck();
                }
            }
            else if(!Physics.Raycast(r, out hit, dist))
            {
                StartCheck();
            }
        }
        else if(target == null)
        {
            // A destroyed target compares equal to null here, which sends the turret back to
            // sweeping.
            StartCheck();
        }

        // Runs after any StartCheck above, so the call that uses the last round still destroys the
        // turret.
        if(tAmmo == 0)
        {
            Destroy_This();
        }
    }

    /// <summary>
    /// The collider is disabled and the tag cleared before the deferred Destroy, so later contacts
    /// in the same frame do not repeat this and searches by the old tag no longer find it.
    /// </summary>
    void Destroy_This()
    {
        GetComponent<BoxCollider>().enabled = false;
        tag = "Untagged";

        //Effects
        Effects_Scr createEffect = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        createEffect.Create_Effect("S2", transform.position);
        createEffect.Create_Effect("HLO_1", transform.position);
        createEffect.Create_Effect("FD_1", transform.position);
        
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

        Destroy(gameObject);
    }
}
