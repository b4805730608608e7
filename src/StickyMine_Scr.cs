/*
 * Sticks to the first zombie that enters its trigger and explodes after a delay. On contact it
 * disables its trigger, turns on the MLight child, lifts itself 1 unit along its up axis and
 * parents itself to the zombie so it rides along. Explode later plays six effects and the
 * explosion sound at the mine's current spot and destroys it.
 */
using UnityEngine;

public class StickyMine_Scr : MonoBehaviour
{
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {           
            GetComponent<BoxCollider>().enabled = false;
            transform.Find("MLight").GetComponent<Behaviour>().enabled = true;
            transform.position += transform.up * 1f;
            transform.parent = oth.transform;

            // The delay is 100 frames' worth of the current frame time, about 1.67 s at 60 fps.
            Invoke("Explode", 100 * Time.deltaTime / Time.timeScale);
        }
    }

    void Explode()
    {
        Effects_Scr createEffect = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();
        createEffect.Create_Effect("S2", transform.position);
        createEffect.Create_Effect("HLO_1", transform.position);
        createEffect.Create_Effect("BR_B", transform.position);
        createEffect.Create_Effect("FD_1", transform.position);
        createEffect.Create_Effect("GD_1", transform.position);
        createEffect.Create_Effect("DBlast_1", transform.position);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

        Destroy(gameObject);
    }
}
