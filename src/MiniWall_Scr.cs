/*
 * A breakable wall whose durability is stored as the name of WHealth's first child, parsed as an
 * integer on each zombie contact. While durability is positive, the zombie is pushed back 2 units
 * along its own facing, durability drops by one, the wall texture is swapped to match, and a small
 * effect plays. At zero the wall untags itself, plays a blast and sound, and is destroyed.
 */
using UnityEngine;

public class MiniWall_Scr : MonoBehaviour
{
    /// <summary>
    /// Indexed by remaining durability; only slots 1 to 9 are used, so values of 10 or more keep
    /// the current texture.
    /// </summary>
    public Texture[] walls;

    private void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Zomb")
        {
            string healthStr = transform.Find("WHealth").GetChild(0).name;
            int hNum;

            // A child name that is not a whole number leaves the wall untouched.
            if (int.TryParse(healthStr, out hNum) == true)
            {
                if (hNum > 0) //Adjust Durability and push back the Zombie
                {
                    oth.transform.position -= oth.transform.forward * 2f;

                    hNum--;
                    transform.Find("WHealth").GetChild(0).name = hNum.ToString();

                    Renderer wallRenderer = transform.Find("Wall").GetComponent<Renderer>();
                    switch (hNum)
                    {
                        case 9: wallRenderer.material.mainTexture = walls[9]; break;
                        case 8: wallRenderer.material.mainTexture = walls[8]; break;
                        case 7: wallRenderer.material.mainTexture = walls[7]; break;
                        case 6: wallRenderer.material.mainTexture = walls[6]; break;
                        case 5: wallRenderer.material.mainTexture = walls[5]; break;
                        case 4: wallRenderer.material.mainTexture = walls[4]; break;
                        case 3: wallRenderer.material.mainTexture = walls[3]; break;
                        case 2: wallRenderer.material.mainTexture = walls[2]; break;
                        case 1: wallRenderer.material.mainTexture = walls[1]; break;
                    }

                    //Create Effect
                    GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("S2", transform.position);
                }

                // Checked after the decrement, so the hit that takes durability from 1 to 0 also
                // destroys the wall; a wall at 3 falls on the third hit.
                if (hNum == 0)
                {
                    // Untagging means searches by the old tag no longer return the wall while its
                    // Destroy is pending.
                    tag = "Untagged";

                    //Create Effect
                    GameObject.Find("LevelManager").GetComponent<Effects_Scr>().Create_Effect("GD_1", transform.position);
                    GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Explosion");

                    Destroy(gameObject);
                }
            }
        }
    }
}
