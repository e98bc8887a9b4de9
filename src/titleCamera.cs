/*
 * Sets the camera's x velocity each frame and snaps it back to reset once local x drops below
 * limit, unless resetDisable is set.
 */
using UnityEngine;

public class titleCamera : MonoBehaviour {
	public float speed;
	public float limit;
	public Vector3 reset;
	public bool resetDisable;

	void Update () {
		GetComponent<Rigidbody>().velocity = new Vector3(speed * Time.deltaTime, 0,0);
		if (transform.localPosition.x < limit){
			if (!resetDisable){
		 	transform.localPosition = reset;
			}
		}
	}
}
