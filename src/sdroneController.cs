/*
 * Flies a drone along x at a fixed speed and fires at the player when near. Within 30 units, and
 * with the fence down, the fire coroutine spawns three shells half a second apart; once it has
 * been that close and then drifts beyond 35, the drone deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class sdroneController : MonoBehaviour {

	public float speed;
	public GameObject shell;
	bool isFiring;
	bool init;
	bool onRoute;

	/// <summary>
	/// init is set in Start, so only later enables, as after deactivation, move the drone 50 units
	/// behind the player and re-arm firing.
	/// </summary>
	void OnEnable () {
		if ( init) {
        isFiring = false;
		transform.localPosition = new Vector3(controller.player.transform.position.x - 50f,1.81f,12.4f);
		}
	}

	void Start () {
		init = true;
	}

	void Update () {
        GetComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
		if ( !isFiring && !controller.fenseUp && controller.playerDistance(gameObject) < 30){ // fire!
			StartCoroutine ("fire");
			isFiring = true;
		}
		if ( controller.playerDistance(gameObject) < 30 && !onRoute) {
			onRoute = true;
		}
		if ( onRoute && controller.playerDistance(gameObject) > 35) {
			onRoute = false;
			gameObject.SetActive(false);
		}
	}

	IEnumerator fire () {
		float time = 0;
		while (true) {
			if ( time == 0){
				Debug.Log("fire");
				GameObject obj = Instantiate(shell);
				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = Vector3.zero;
			}
			if ( time == 1) {
				GameObject obj = Instantiate(shell);
				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = Vector3.zero;
			}
			if ( time == 2) {
				GameObject obj = Instantiate(shell);
				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = Vector3.zero;
				StopCoroutine("fire");
			}
			time++;
			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator scout () {
		float time = 0;
		while (true) {
			if ( time == 0)
				yield return new WaitForSeconds(1);
		}
	}
}
