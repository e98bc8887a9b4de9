/*
 * Drives a hovering enemy that tracks a target, which defaults to controller.player. While the
 * target is within 3 units of targetHeight, the bot eases toward a point above and beside it with
 * SmoothLookAt enabled; otherwise SmoothLookAt is turned off. decideTarget picks a new x offset
 * every two seconds. shooting fires from the two rocket agents in turn every two seconds when
 * shoot is set. Update sets shoot with an 80 percent chance each frame while the bot is more than
 * 10 units past the target on x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class botTargeting : MonoBehaviour {
	public GameObject endLaser;
	public bool disableWeapon;
	public GameObject rocketagent1;
	public GameObject rocketagent2;
	public GameObject target;
	float offset;
	Rigidbody rb;
	Vector3 gotoTarget,move;
	bool shoot;
	public float targetHeight;
	bool init;
	public float horizontalOffSet = 15;
	bool switchHand = true;

	private void OnEnable() {
		if (init) {
			if (target == null) {
				target = controller.player;
			}
			StartCoroutine ("decideTarget");
			StartCoroutine ("shooting");
			rb = gameObject.GetComponent<Rigidbody>();
		}
	}
	void Start () {
		init = true;
		if (target == null) {
			target = controller.player;
		}
		StartCoroutine ("decideTarget");
		StartCoroutine ("shooting");
		rb = gameObject.GetComponent<Rigidbody>();
	}
	void Update () {
		if (transform.position.x - target.transform.position.x > 10) {
			if (Random.value < 0.8f) {
				shoot = true;
			} else {
				shoot = false;
			}
		}
	}
	void FixedUpdate() {
		// With targetHeight 10, the bot follows only while the target's y is strictly between 7
		// and 13.
		if (target.transform.position.y < targetHeight + 3) {
			if (target.transform.position.y > targetHeight - 3) {
				if (!gameObject.GetComponent<SmoothLookAt> ().enabled) {
					gameObject.GetComponent<SmoothLookAt> ().enabled = true;
				}
				follow ();
			} else {
				gameObject.GetComponent<SmoothLookAt>().enabled = false;
			}
		} else {
			gameObject.GetComponent<SmoothLookAt>().enabled = false;
		}
		// When disableWeapon is set, the bot follows and looks at the target at any height.
		if (disableWeapon) {
			follow ();
			gameObject.GetComponent<SmoothLookAt> ().enabled = true;
		}
	}
	void follow() {
		// The goal is offset on x, 8 units above the target and horizontalOffSet on z. Lerp by
		// deltaTime*1.5 covers a fraction of the remaining gap each step, so the approach slows as
		// the bot nears the goal.
		gotoTarget = new Vector3 (target.transform.position.x + offset, target.transform.position.y + 8, target.transform.position.z + horizontalOffSet);
		move = Vector3.Lerp (transform.position, gotoTarget, Time.deltaTime * 1.5f);
		transform.position = move;
	}

	//change position occasionally
	IEnumerator decideTarget() {
		while (true) {
			// Integer Random.Range excludes the upper bound, so offset is a whole number from -5
			// to 49.
			offset = Random.Range(-5,50);
			yield return new WaitForSeconds(2);
		}
	}
	//switch-up who shoots
	IEnumerator shooting() {
		// The condition is checked every two seconds. Once disableWeapon is true the coroutine
		// ends, and only a later OnEnable starts it again.
		while (!disableWeapon) {
			if (shoot) {
				if (switchHand == true) {
					rocketagent1.GetComponent<pRocketAgent> ().launchNow = true;
					rocketagent1.GetComponent<pRocketAgent> ().target = target;
					switchHand = false;
					shoot = false;
				} else {
					rocketagent2.GetComponent<pRocketAgent> ().launchNow = true;
					rocketagent2.GetComponent<pRocketAgent> ().target = target;
					switchHand = true;
					shoot = false;
				}
				shoot = false;
			}
			yield return new WaitForSeconds (2);
		}
	}
}
