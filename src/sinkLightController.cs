/*
 * Switches the animator's lights on while the linked sink's measured distance is under 12.
 */
using UnityEngine;

public class sinkLightController : MonoBehaviour {
public sinkController sink;

	

	void Update(){
		if (sink.distance < 12) {
			GetComponent<Animator>().SetBool("lights", true);
		} else {
			GetComponent<Animator>().SetBool("lights", false);
		}

	}
}
