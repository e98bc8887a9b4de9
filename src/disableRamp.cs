/*
 * Only logs when something tagged "platform" collides with this object; it changes no state.
 */
using UnityEngine;

public class disableRamp : MonoBehaviour {
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "platform"){
			Debug.Log("detected");
		}
	}
}
