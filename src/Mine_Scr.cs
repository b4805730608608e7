/*
 * Explodes once when a zombie-tagged collider enters its trigger, playing five effects and the
 * explosion sound at its position and then removing itself. The trigger is switched off first, so
 * overlaps arriving before the deferred Destroy takes effect cannot set it off again.
 */
using UnityEngine;

public class Mine_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {
            GetComponent<BoxCollider>().enabled = false;

            //Create Explosion
            Effects_Scr createEffect = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
            createEffect.Create_Effect("S2", transform.position);
            createEffect.Create_Effect("HLO_1", transform.position);
            createEffect.Create_Effect("BR_A", transform.position);
            createEffect.Create_Effect("FD_1", transform.position);
            createEffect.Create_Effect("DBlast_2", transform.position);

            //Audio
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

            Destroy(gameObject);
        }
    }
}
