/*
 * Places visual effects at world positions on request through Create_Effect, which picks a branch
 * by an effect key string. Some keys clone a scene template found by name, move the clone there
 * and destroy it after a delay. Others move one of eight pre-placed scene objects to the spot and
 * schedule a matching Reset_ method that puts it back at the position recorded in Awake. Every
 * delay is a frame count multiplied by Time.deltaTime / Time.timeScale, so it follows the frame
 * time at the moment of the call. Awake must run before any Create_Effect call, since the moved
 * objects and their home positions are cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Effects_Scr : MonoBehaviour
{
    /// <summary>
    /// Player object; Hit2 and BD_A effects turn to face it, and Blast1 copies its rotation.
    /// </summary>
    private GameObject ply;

    private GameObject greenBlood2;
    /// <summary>
    /// Home position of greenBlood2, restored by Reset_GBlood2 after each use; every object and
    /// position pair below follows the same pattern.
    /// </summary>
    private Vector3 gblood2_Pos;

    private GameObject dustBlue;
    private Vector3 dustBlue_Pos;

    private GameObject expSmk1;
    private Vector3 expSmk1_Pos;

    private GameObject expSmk2;
    private Vector3 expSmk2_Pos;

    private GameObject blast1;
    private Vector3 blast1_Pos;

    private GameObject greyDust1;
    private Vector3 greyDust1_Pos;

    private GameObject dustBlast1;
    private Vector3 dustBlast1_Pos;

    private GameObject dustBlast2;
    private Vector3 dustBlast2_Pos;
	// Use this for initialization
	void Awake ()
    {
        // Each name must match an active object when Awake runs; GameObject.Find returns null
        // otherwise, and the next transform access throws.
        ply = GameObject.Find("Player");
        greenBlood2 = GameObject.Find("GreenBlood2");
        gblood2_Pos = greenBlood2.transform.position;
        dustBlue = GameObject.Find("DustBlue");
        dustBlue_Pos = dustBlue.transform.position;
        expSmk1 = GameObject.Find("ExploSmoke1");
        expSmk1_Pos = expSmk1.transform.position;
        expSmk2 = GameObject.Find("ExploSmoke2");
        expSmk2_Pos = expSmk2.transform.position;
        blast1 = GameObject.Find("Blast1");
        blast1_Pos = blast1.transform.position;
        greyDust1 = GameObject.Find("GreyDust1");
        greyDust1_Pos = greyDust1.transform.position;
        dustBlast1 = GameObject.Find("DustBlast1");
        dustBlast1_Pos = dustBlast1.transform.position;
        dustBlast2 = GameObject.Find("DustBlast2");
        dustBlast2_Pos = dustBlast2.transform.position;
    }

    /// <summary>
    /// Keys not matched by any branch do nothing. Example delay: at 60 fps with timeScale 1,
    /// deltaTime is about 0.0167, so 20 × 0.0167 keeps a hit effect for about 0.33 s.
    /// </summary>
    public void Create_Effect(string eff, Vector3 _pos)
    {
        //HIT EFFECTS
        if(eff == "Hit1")
        {
            // The template is looked up by name on every call and must be active for
            // GameObject.Find to return it; only the clone is moved and destroyed.
            GameObject newHit = Instantiate(GameObject.Find("EffectHit"));
            newHit.transform.position = _pos;

            Destroy(newHit, 20.0f * Time.deltaTime / Time.timeScale);
        }
        //HIT EFFECTS
        else if (eff == "Hit2")
        {
            GameObject newHit2 = Instantiate(GameObject.Find("EffectHit2"));
            newHit2.transform.position = _pos;
            // Turns the clone after placing it, so its forward axis points at the player.
            newHit2.transform.LookAt(ply.transform);

            Destroy(newHit2, 20.0f * Time.deltaTime / Time.timeScale);
        }
        //EXPLOSION EFFECTS
        else if(eff == "S1")
        {
            // Cancelling first restarts the timer when the same effect fires again; without it, an
            // earlier pending reset would pull the smoke away mid-effect.
            CancelInvoke("Reset_ExploSmoke1");
            expSmk1.transform.position = _pos;

            Invoke("Reset_ExploSmoke1", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "S2")
        {
            CancelInvoke("Reset_ExploSmoke2");
            expSmk2.transform.position = _pos;

            Invoke("Reset_ExploSmoke2", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "S3")
        {
           
        }
        else if (eff == "HLO_1")
        {
            GameObject newBaseHalo1 = Instantiate(GameObject.Find("ExploHaloA"));
            newBaseHalo1.transform.position = _pos;

            Destroy(newBaseHalo1, 50.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "FD_1")
        {
            GameObject newFloorDmg1 = Instantiate(GameObject.Find("FloorDamage"));
            // Height is taken from the Floor object, so only x and z of _pos matter, and the decal
            // lies on the floor under the hit point.
            newFloorDmg1.transform.position = new Vector3(_pos.x, GameObject.Find("Floor").transform.position.y,_pos.z);
            // Random.Range with int bounds excludes 4 and gives 0–3, so each of the four quarter
            // turns is equally likely; 360 is a full turn and looks the same as no turn.
            int _randomRot = Random.Range(0, 4);
            float _yRot = 0.0f;
            switch(_randomRot)
            {
                case 0:
                    _yRot = 90.0f;
                    break;
                case 1:
                    _yRot = 180.0f;
                    break;
                case 2:
                    _yRot = 270.0f;
                    break;
                case 3:
                    _yRot = 360.0f;
                    break;
            }
            newFloorDmg1.transform.Rotate(0, _yRot, 0);

            // 1000 frames of lifetime, about 16.7 s at 60 fps and timeScale 1.
            Destroy(newFloorDmg1, 1000.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "FD_2")
        {
           
        }
        else if (eff == "BR_A")
        {
            GameObject newBlastRadius1 = Instantiate(GameObject.Find("BlastRadiusA"));
            newBlastRadius1.transform.position = _pos;
            // Assigning parent keeps the world position just set, and from then on the radius
            // moves with RigidObj.
            newBlastRadius1.transform.parent = GameObject.Find("RigidObj").transform;

            Destroy(newBlastRadius1, 10.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "BR_B")
        {
            GameObject newBlastRadius2 = Instantiate(GameObject.Find("BlastRadiusB"));
            newBlastRadius2.transform.position = _pos;
            newBlastRadius2.transform.parent = GameObject.Find("RigidObj").transform;

            Destroy(newBlastRadius2, 10.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "BD_A")
        {
            CancelInvoke("Reset_DustBlue");
            dustBlue.transform.position = _pos;
            // Faces the shared dust object toward the player, the same way Hit2 turns its clone.
            dustBlue.transform.LookAt(ply.transform);

            Invoke("Reset_DustBlue", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "BD_B")
        {
           
        }
        else if (eff == "F_Blood_1")
        {
            GameObject newBlood1 = Instantiate(GameObject.Find("RedBlood"));
            newBlood1.transform.position = new Vector3(_pos.x, GameObject.Find("Floor").transform.position.y, _pos.z);
            int _randomRot = Random.Range(0, 4);
            float _yRot = 0.0f;
            switch (_randomRot)
            {
                case 0:
                    _yRot = 90.0f;
                    break;
                case 1:
                    _yRot = 180.0f;
                    break;
                case 2:
                    _yRot = 270.0f;
                    break;
                case 3:
                    _yRot = 360.0f;
                    break;
            }
            newBlood1.transform.Rotate(0, _yRot, 0);

            Destroy(newBlood1, 1000.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "ZB_Sprd_1")
        {
            CancelInvoke("Reset_GBlood2");
            greenBlood2.transform.position = _pos;

            Invoke("Reset_GBlood2", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "ZB_Flr_1")
        {
            GameObject newGreenBlood1 = Instantiate(GameObject.Find("FloorBlood"));
            newGreenBlood1.transform.position = new Vector3(_pos.x, GameObject.Find("Floor").transform.position.y, _pos.z);
            int _randomRot = Random.Range(0, 4);
            float _yRot = 0.0f;
            switch (_randomRot)
            {
                case 0:
                    _yRot = 90.0f;
                    break;
                case 1:
                    _yRot = 180.0f;
                    break;
                case 2:
                    _yRot = 270.0f;
                    break;
                case 3:
                    _yRot = 360.0f;
                    break;
            }
            newGreenBlood1.transform.Rotate(0, _yRot, 0);

            Destroy(newGreenBlood1, 1000.0f * Time.deltaTime / Time.timeScale);
        }
        else if (eff == "ZRed_1")
        {
            GameObject newRedHalo1 = Instantiate(GameObject.Find("RedHaloA"));
            newRedHalo1.transform.position = _pos;

            Destroy(newRedHalo1, 30.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "Blast1")
        {
            CancelInvoke("Reset_Blast1");
            blast1.transform.position = _pos;
            // Rotation is copied before the offsets because forward and up below are the blast's
            // own axes. Example: with the player facing +Z and _pos at (0,0,0), the blast ends at
            // (0, 0.5, 1.5).
            blast1.transform.rotation = ply.transform.rotation;
            blast1.transform.position = blast1.transform.position + (blast1.transform.forward * 1.50f);
            blast1.transform.position = blast1.transform.position + (blast1.transform.up * 0.50f);

            Invoke("Reset_Blast1", 10.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "GD_1")
        {
            CancelInvoke("Reset_GDust1");
            greyDust1.transform.position = _pos;

            Invoke("Reset_GDust1", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "DBlast_1")
        {
            CancelInvoke("Reset_DBlast1");
            float _randomRot = Random.Range(0.00f, 360.00f);
            // Rotate adds to the current rotation, so turns accumulate across calls; the reset
            // restores only position.
            dustBlast1.transform.Rotate(0, _randomRot, 0);
            dustBlast1.transform.position = _pos;

            Invoke("Reset_DBlast1", 20.0f * Time.deltaTime / Time.timeScale);
        }
        else if(eff == "DBlast_2")
        {
            CancelInvoke("Reset_DBlast2");
            float _randomRot = Random.Range(0.00f, 360.00f);
            dustBlast2.transform.Rotate(0, _randomRot, 0);
            dustBlast2.transform.position = _pos;

            Invoke("Reset_DBlast2", 20.0f * Time.deltaTime / Time.timeScale);
        }
    }

    //RESETS
    private void Reset_GBlood2()
    {
        // Invoked only by name from Create_Effect, so renaming it means changing that string too.
        // Only position returns home; rotation keeps whatever the last effect set.
        greenBlood2.transform.position = gblood2_Pos;
    }

    private void Reset_DustBlue()
    {
        dustBlue.transform.position = dustBlue_Pos;
    }

    private void Reset_ExploSmoke1()
    {
        expSmk1.transform.position = expSmk1_Pos;
    }

    private void Reset_ExploSmoke2()
    {
        expSmk2.transform.position = expSmk2_Pos;
    }

    private void Reset_Blast1()
    {
        // Replacing the whole position also undoes the forward and up offsets; the rotation copied
        // from the player stays.
        blast1.transform.position = blast1_Pos;
    }

    private void Reset_GDust1()
    {
        greyDust1.transform.position = greyDust1_Pos;
    }

    private void Reset_DBlast1()
    {
        dustBlast1.transform.position = dustBlast1_Pos;
    }

    private void Reset_DBlast2()
    {
        dustBlast2.transform.position = dustBlast2_Pos;
    }
}
