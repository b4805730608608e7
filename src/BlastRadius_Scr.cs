/*
 * Each collider tagged Zomb that enters this trigger takes a fixed 6 damage, applied through the
 * enemy manager.
 */
using UnityEngine;

public class BlastRadius_Scr : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Zomb")
		{
			int dmg = 6;
			// Health is stored as the name of ZHealth's first child; if that name is not an
			// integer, no damage is dealt.
			string healthStr = other.transform.Find ("ZHealth").transform.GetChild (0).transform.name;
			int health;
			if(int.TryParse(healthStr, out health))
			{
				GameObject.Find ("EnemyManager").GetComponent<EnemyManager_Scr> ().ReduceHealth (other.gameObject, health, dmg);
			}
		}
	}
}
