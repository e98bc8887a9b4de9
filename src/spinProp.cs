/*
 * Spins the object 30 degrees about local z every frame, not scaled by frame time.
 */
using UnityEngine;

public class spinProp : MonoBehaviour {

	void Update () {
		transform.Rotate(0,0,30);
	}
}
