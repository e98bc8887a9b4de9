/*
 * Hides fadeIn once its Animator, on layer 0, is in the UIFadeIn2 state and has played at least 99
 * percent of it.
 */
using UnityEngine;

public class canvasController : MonoBehaviour {
	public GameObject fadeIn;
	// Update is called once per frame
	void Update () {
		if (fadeIn.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("UIFadeIn2")) {
			// A normalizedTime of 0.99 or more means the state has nearly or fully played through
			// once.
			if (fadeIn.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.99f) {
				fadeIn.SetActive (false);
			}
		}
	}
}
