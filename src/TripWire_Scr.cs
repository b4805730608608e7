/*
 * A wire strung between two charges, Dyna_1 and Dyna_2, that goes off once when a zombie enters
 * its trigger. The trigger is disabled so later overlaps are ignored. Paired effects appear at
 * each charge and further effects at the wire's centre, then the explosion sound plays and the
 * wire is removed.
 */
using UnityEngine;

public class TripWire_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if(oth.tag == "Zomb")
        {
            GetComponent<BoxCollider>().enabled = false;

            Effects_Scr createEffect = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();

            createEffect.Create_Effect("BR_A", transform.Find("Dyna_1").transform.position);
            createEffect.Create_Effect("BR_A", transform.Find("Dyna_2").transform.position);
            createEffect.Create_Effect("DBlast_2", transform.position);
            createEffect.Create_Effect("FD_1", transform.Find("Dyna_1").transform.position);
            createEffect.Create_Effect("FD_1", transform.Find("Dyna_2").transform.position);
            createEffect.Create_Effect("S2", transform.position);
            createEffect.Create_Effect("HLO_1", transform.position);

            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

            Destroy(gameObject);
        }
    }
}
