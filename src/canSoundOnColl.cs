/*
 * On every collision, plays one of the first two AudioSources on bounceSounds at random.
 */
using UnityEngine;

public class canSoundOnColl : MonoBehaviour {
	public GameObject bounceSounds;
	AudioSource[] bounces;
	// Use this for initialization
	void Start () {
		bounces = bounceSounds.GetComponents<AudioSource>();
	}

	void OnCollisionEnter(Collision collision) {
		// Integer Random.Range excludes 2, so only index 0 or 1 is chosen.
		bounces[Random.Range(0, 2)].Play();
		Debug.Log ("bouncing");
	}
}
