/*
 * Cycles a ring animation on referenceBody's mesh. iterate steps ringN through 1 to 4 every half
 * second. Update then shows one ring material in slots 4 to 7 and rb in the other slots, and
 * resets slot 9 to reye.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class botMouth : MonoBehaviour {
	public int ringN;
	public GameObject referenceBody;
	MeshRenderer mouth;
	Material[] all;
	public Material r1, r2, r3, r4, rb, reye;
	bool init;

	private void OnEnable() {

		// init is set in Start, so the first enable is handled there. Later enables fetch the
		// renderer again and restart iterate, which stops whenever the object is disabled.
		if (init) {
			mouth = referenceBody.GetComponent<MeshRenderer> ();
			StartCoroutine ("iterate");
		}
	}
	// Use this for initialization
	void Start () {
		init = true;
		mouth = referenceBody.GetComponent<MeshRenderer> ();
		StartCoroutine ("iterate");
	}
	
	// Update is called once per frame
	void Update () {
		// Cases 1 to 4 light slots 4, 6, 5 and 7 in that order. Any other ringN leaves the
		// materials unchanged.
		switch (ringN) {
		case 1:
			// sharedMaterials copies the array but not the materials, so it is edited and then assigned back.
			all = mouth.sharedMaterials;
			all [4] = r1;
			all [5] = rb;
			all [6] = rb;
			all [7] = rb;
			all [9] = reye;
			mouth.materials = all;
			break;
		case 2:
			all = mouth.sharedMaterials;
			all [4] = rb;
			all [5] = rb;
			all [6] = r2;
			all [7] = rb;
			all [9] = reye;
			mouth.materials = all;
			break;
		case 3:
			all = mouth.sharedMaterials;
			all [4] = rb;
			all [5] = r3;
			all [6] = rb;
			all [7] = rb;
			all [9] = reye;
			mouth.materials = all;
			break;
		case 4:
			all = mouth.sharedMaterials;
			all [4] = rb;
			all [5] = rb;
			all [6] = rb;
			all [7] = r4;
			all [9] = reye;
			mouth.materials = all;
			break;
		default:
			break;
		}
	}
	IEnumerator iterate() {
		while(true)
		{
			ringN ++;
			// Wrapping at 5 keeps ringN within 1 to 4. A starting value of 0 becomes 1 on the
			// first step.
			if (ringN == 5) {
				ringN = 1;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
