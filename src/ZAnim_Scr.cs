/*
 * Plays a three-step sprite sequence at requested world positions using nine reusable slots, each
 * with one ZA, ZB and ZC sprite found by name in Start. A caller passes a position to ZAnim, which
 * picks a slot at random, moves that slot's ZA there and starts the slot's ZAn_Action chain
 * through Invoke by method name. Each action call moves its slot forward one stage and schedules
 * the next call about stageFrames frames later, so ZA, then ZB, then ZC appear at the spot while
 * the previous sprite is sent to hidePos. ZAnim and the action methods share the state array, the
 * sprite arrays and the per-slot saved positions, so Start must run before ZAnim is called.
 */
using UnityEngine;

public class ZAnim_Scr : MonoBehaviour {

	/// <summary>
	/// Per-slot stage: 0 idle (ZC left showing after a finished run), 1 requested, 2 showing ZA, 3
	/// showing ZB. Only state 0 counts as free in ZAnim.
	/// </summary>
	private int[] ZAnim_State;
	/// <summary>
	/// One sprite of each kind per slot, indexed 0 to 8 to match ZAnim_State.
	/// </summary>
	private GameObject[] ZA;
	private GameObject[] ZB;
	private GameObject[] ZC;

	/// <summary>
	/// Spot of slot n, captured when its run enters stage 2; the later stages place ZB and ZC here
	/// after ZA itself has been moved away.
	/// </summary>
	private Vector3 ZA0_pos;
	private Vector3 ZA1_pos;
	private Vector3 ZA2_pos;
	private Vector3 ZA3_pos;
	private Vector3 ZA4_pos;
	private Vector3 ZA5_pos;
	private Vector3 ZA6_pos;
	private Vector3 ZA7_pos;
	private Vector3 ZA8_pos;

	/// <summary>
	/// Parking position read from the Hide_Pos object; sprites that are not in use are moved here
	/// rather than disabled.
	/// </summary>
	private Vector3 hidePos;

	/// <summary>
	/// Frames each stage lasts, converted to seconds in every action call.
	/// </summary>
	private float stageFrames;

	// Use this for initialization
	void Start () {
		
		// The explicit zeros match the array default, so every slot starts idle.
		ZAnim_State = new int[9];
		ZAnim_State [0] = 0;
		ZAnim_State [1] = 0;
		ZAnim_State [2] = 0;
		ZAnim_State [3] = 0;
		ZAnim_State [4] = 0;
		ZAnim_State [5] = 0;
		ZAnim_State [6] = 0;
		ZAnim_State [7] = 0;
		ZAnim_State [8] = 0;

		ZA = new GameObject[9];
		// GameObject.Find returns null when no active object has the name, and the position reads
		// below would then throw.
		ZA [0] = GameObject.Find ("ZA_0");
		ZA [1] = GameObject.Find ("ZA_1");
		ZA [2] = GameObject.Find ("ZA_2");
		ZA [3] = GameObject.Find ("ZA_3");
		ZA [4] = GameObject.Find ("ZA_4");
		ZA [5] = GameObject.Find ("ZA_5");
		ZA [6] = GameObject.Find ("ZA_6");
		ZA [7] = GameObject.Find ("ZA_7");
		ZA [8] = GameObject.Find ("ZA_8");

		ZB = new GameObject[9];
		ZB [0] = GameObject.Find ("ZB_0");
		ZB [1] = GameObject.Find ("ZB_1");
		ZB [2] = GameObject.Find ("ZB_2");
		ZB [3] = GameObject.Find ("ZB_3");
		ZB [4] = GameObject.Find ("ZB_4");
		ZB [5] = GameObject.Find ("ZB_5");
		ZB [6] = GameObject.Find ("ZB_6");
		ZB [7] = GameObject.Find ("ZB_7");
		ZB [8] = GameObject.Find ("ZB_8");

		ZC = new GameObject[9];
		ZC [0] = GameObject.Find ("ZC_0");
		ZC [1] = GameObject.Find ("ZC_1");
		ZC [2] = GameObject.Find ("ZC_2");
		ZC [3] = GameObject.Find ("ZC_3");
		ZC [4] = GameObject.Find ("ZC_4");
		ZC [5] = GameObject.Find ("ZC_5");
		ZC [6] = GameObject.Find ("ZC_6");
		ZC [7] = GameObject.Find ("ZC_7");
		ZC [8] = GameObject.Find ("ZC_8");

		// Starting values only; each run overwrites its slot's field at stage 2.
		ZA0_pos = ZA [0].transform.position;
		ZA1_pos = ZA [1].transform.position;
		ZA2_pos = ZA [2].transform.position;
		ZA3_pos = ZA [3].transform.position;
		ZA4_pos = ZA [4].transform.position;
		ZA5_pos = ZA [5].transform.position;
		ZA6_pos = ZA [6].transform.position;
		ZA7_pos = ZA [7].transform.position;
		ZA8_pos = ZA [8].transform.position;

		hidePos = GameObject.Find("Hide_Pos").transform.position;

		// At 60 fps with timeScale 1, deltaTime is about 0.0167, so each stage lasts about 10 ×
		// 0.0167 = 0.167 s.
		stageFrames = 10;

	}

	/// <summary>
	/// Tries up to three random draws; the first idle slot gets ZA at _pos and its chain started.
	/// If all three draws hit busy slots, the third slot is taken over and restarted at _pos. Draws
	/// can repeat a slot, so a free slot may be missed.
	/// </summary>
	public void ZAnim(Vector3 _pos)
	{
		// The int overload of Random.Range excludes its upper bound, so slot is 0 to 8.
		int slot = Random.Range (0, 9);
		// An idle slot may still show ZC from its last run; that ZC is not moved on this path.
		if (ZAnim_State [slot] == 0) {
			ZA [slot].transform.position = _pos;

			ZAnim_State [slot] = 1;
			// The method name is built from the slot number, so the nine ZAn_Action methods must
			// keep exactly these names.
			Invoke ("ZA" + slot.ToString () + "_Action", 0);
		} else {
			slot = Random.Range(0, 9);

			if (ZAnim_State [slot] == 0) {

				ZA [slot].transform.position = _pos;

				ZAnim_State [slot] = 1;
				Invoke ("ZA" + slot.ToString () + "_Action", 0);
			} else {

				slot = Random.Range(0, 9);

				if (ZAnim_State [slot] == 0) {

					ZA [slot].transform.position = _pos;

					ZAnim_State [slot] = 1;
					Invoke ("ZA" + slot.ToString () + "_Action", 0);
				} else {

					// Cancelling first stops the interrupted run's pending call, which would
					// otherwise see state 1 and advance the new run early.
					CancelInvoke ("ZA" + slot.ToString () + "_Action");
					ZAnim_State [slot] = 1;
					ZA [slot].transform.position = _pos;

					// Parks whichever of ZB and ZC the interrupted run left showing; ZA is reused
					// at the new spot.
					ZB [slot].transform.position = hidePos;
					ZC [slot].transform.position = hidePos;
					Invoke ("ZA" + slot.ToString () + "_Action", 0);
				}
			}
		}
	}

	/// <summary>
	/// Advances slot 0 one stage per call and reschedules itself until the slot is idle again. Each stage shows
	/// one sprite at the saved spot and parks the previous one. ZA1_Action to ZA8_Action repeat
	/// this for their own slot.
	/// </summary>
	void ZA0_Action(){
		int slot = 0;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			// Capturing ZA's position here gives stages 2 and 3 the spot after ZA has been sent to
			// hidePos.
			ZA0_pos = ZA [slot].transform.position;
			// Dividing deltaTime by timeScale gives the unscaled frame time; e.g. timeScale 0.5
			// and deltaTime 0.0083 give 10 × 0.0083 / 0.5 ≈ 0.167 s.
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA0_pos;
			// ZA is parked only as ZB arrives, so exactly one of the slot's sprites sits at the
			// spot at a time.
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			// Last stage: no further Invoke, so ZC stays at the spot and the slot is free again.
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA0_pos;
			ZB [slot].transform.position = hidePos;
		}
	}


	/// <summary>
	/// Each slot's method writes only its own ZAn_pos field, so runs in different slots can overlap
	/// without moving each other's sprites.
	/// </summary>
	void ZA1_Action(){
		int slot = 1;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA1_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA1_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA1_pos;
			ZB [slot].transform.position = hidePos;
		}
	}

	void ZA2_Action(){
		int slot = 2;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA2_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA2_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA2_pos;
			ZB [slot].transform.position = hidePos;
		}
	}

	void ZA3_Action(){
		int slot = 3;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA3_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA3_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA3_pos;
			ZB [slot].transform.position = hidePos;
		}
	}

	void ZA4_Action(){
		int slot = 4;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA4_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA4_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA4_pos;
			ZB [slot].transform.position = hidePos;
		}
	}

	void ZA5_Action(){
		int slot = 5;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA5_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA5_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA5_pos;
			ZB [slot].transform.position = hidePos;
		}
	}

	void ZA6_Action(){
		int slot = 6;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA6_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA6_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA6_pos;
			ZB [slot].transform.position = hidePos;
		}
	}
	void ZA7_Action(){
		int slot = 7;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA7_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA7_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA7_pos;
			ZB [slot].transform.position = hidePos;
		}
	}
	/// <summary>
	/// Slot 8 is the highest index Random.Range(0, 9) yields in ZAnim, so the chain methods end
	/// here.
	/// </summary>
	void ZA8_Action(){
		int slot = 8;

		if (ZAnim_State [slot] == 1) {
			ZAnim_State [slot] = 2;
			ZA8_pos = ZA [slot].transform.position;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 2) {
			ZAnim_State [slot] = 3;
			ZB [slot].transform.position = ZA8_pos;
			ZA [slot].transform.position = hidePos;
			Invoke ("ZA" + slot.ToString () + "_Action", stageFrames * Time.deltaTime / Time.timeScale);
		} else if (ZAnim_State [slot] == 3) {
			ZAnim_State [slot] = 0;
			ZC [slot].transform.position = ZA8_pos;
			ZB [slot].transform.position = hidePos;
		}
	}
}
