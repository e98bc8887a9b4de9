using UnityEngine;
using System.Collections;


/// <summary>
/// Tilts the ramp around x from phone tilt and keyboard, reversed in virus mode.
/// </summary>
public class rotateRamp : MonoBehaviour {
	
	float rotationx;
	public float returnRotation;
	float move;
	float dir = 1f;

	void FixedUpdate () {
		if (controller.virus) // maze mode enabled
			dir = -1;
		else
			dir = 1;
		// Eases toward the target angle instead of snapping; maximum is 30 degrees each side per
		// input.
		move = Mathf.Lerp(move, Input.acceleration.x * 30 * dir + Input.GetAxis("Horizontal") * 30 * dir , Time.deltaTime * 3); 
		transform.rotation = Quaternion.Euler(move,0,0);
		// eulerAngles reports 0 to 360, so a small negative tilt reads near 720 here.
		returnRotation = transform.rotation.eulerAngles.x * 2;  // return value : if speed is ignored in editor, 2x ramp rotation
	}

	public void reset () {
		rotationx = 0;
	}
	
	IEnumerator rotateUpdate () {
		while (true) {
			yield return new WaitForSeconds (0.01f);
		}
	}
}
