/*
 * Hides the Respawn-tagged markers at start, looks up EnemyManager_Scr on the object named
 * EnemyManager when it exists, and lets FindSpawnArea warp a zombie's NavMeshAgent to a random
 * spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SpawnManager_Scr : MonoBehaviour
{
    GameObject[] spawn;
    public EnemyManager_Scr enemyManager_Scr;

    // Use this for initialization
    void Start()
    {
        if (GameObject.FindWithTag("Respawn") != null)
        {
            spawn = GameObject.FindGameObjectsWithTag("Respawn");
            foreach (GameObject sp in spawn)
            {
                sp.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        if (GameObject.Find("EnemyManager") != null)
        {

            enemyManager_Scr = GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>();
        }
        else
        {
            enemyManager_Scr = null;
        }
    }

    public void FindSpawnArea(GameObject _z)
    {
        // Start must have found spawn points first; the integer upper bound is excluded, so the
        // index stays in range.
        int randSpawnIndex = Random.Range(0, spawn.Length);
        _z.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(spawn[randSpawnIndex].transform.position);
    }
}
