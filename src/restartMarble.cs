/*
 * Puts the marble back on the course after a fall, using the last point where it touched a
 * platform-tagged object.
 */
using UnityEngine;

public class restartMarble : MonoBehaviour {

	public Transform rampRef;
	Vector3 lastRampPos;


	void Update () {
		// Below y −5 velocity is zeroed and the marble drops from 10 units above that point;
		// before any platform contact the point is the origin.
		if ( transform.position.y < -5) {
			Debug.Log("fallen");
			gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			gameObject.transform.position = new Vector3(lastRampPos.x,lastRampPos.y + 10f,lastRampPos.z);
		}
	}

	void OnCollisionEnter (Collision collision) {
		Debug.Log(collision.gameObject.name);
		if ( collision.gameObject.tag =="platform") {
			lastRampPos = collision.contacts[0].point;
			Debug.Log(lastRampPos);
		}
	}
}
