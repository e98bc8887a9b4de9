/*
 * Each frame while fireNow is set, velocity becomes speed, 0, −speed.
 */
using UnityEngine;

public class sDroneFire : MonoBehaviour {

	public bool fireNow;
	public float speed;


	void Update () {
		if ( fireNow)
			GetComponent<Rigidbody>().velocity = new Vector3(speed,0,-speed);
	}
}
