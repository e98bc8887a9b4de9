/*
 * Switches on this object's Animator when the script starts.
 */
using UnityEngine;

public class enableAnimation : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<Animator>().enabled=true;
	}
}
