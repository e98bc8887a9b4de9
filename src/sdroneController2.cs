/*
 * Drops one spider where the drone is once its local x falls below 0.5, and deactivates itself
 * when its audio stops.
 */
using UnityEngine;

public class sdroneController2 : MonoBehaviour {

	bool release;
	bool init;
	Vector3 baseVector;
	public GameObject spider;

	/// <summary>
	/// On reuse it returns to the position Start recorded and can drop again.
	/// </summary>
	void OnEnable () {
		if ( init) {
		transform.localPosition = baseVector; 
		release = false;
		}
	}

	void Start () {
		init = true;
		baseVector = transform.localPosition;
		release = false;
	}

	void Update () {
		if ( gameObject.transform.localPosition.x < 0.5 && !release) {
			Debug.Log("drop");
			Instantiate(spider, transform.TransformPoint(0, 0, 0), spider.transform.rotation);
			release = true;
		}
		if ( !GetComponent<AudioSource>().isPlaying) {
			gameObject.SetActive(false);
		}
	}
}
