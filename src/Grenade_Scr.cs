/*
 * Shows a trail, then after a delay spawns a set of effects and an explosion sound at the
 * grenade's position and removes it. Start_CountDown must be called to arm it. Touching a
 * zombie-tagged collider only stops its motion, so it rests where it struck until the blast.
 */
using UnityEngine;

public class Grenade_Scr : MonoBehaviour
{
    public void Start_CountDown()
    {
        transform.Find("Trail_1").GetComponent<TrailRenderer>().enabled = true;
        // The delay is 50 times the current frame's time; at 60 fps and time scale 1 that is 50 ×
        // (1/60) ≈ 0.83 s.
        Invoke("Blast", 50 * Time.deltaTime / Time.timeScale);
    }

    void Blast()
    {
        GetComponent<SphereCollider>().enabled = false;

        Effects_Scr createEffect = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();

        createEffect.Create_Effect("BR_A", transform.position);
        createEffect.Create_Effect("FD_1", transform.position);
        createEffect.Create_Effect("S2", transform.position);
        createEffect.Create_Effect("HLO_1", transform.position);
        createEffect.Create_Effect("DBlast_2", transform.position);
        createEffect.Create_Effect("GD_1", transform.position);

        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Zomb")
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
