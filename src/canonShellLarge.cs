/*
 * Controls a homing shell: each frame, until it hits, its velocity points at target at the given
 * speed. Hitting an object tagged enemy freezes the shell, hides the enemy and destroys it later,
 * and swaps the trail particles for the spaker effect at the contact point. Each activation resets
 * this state and starts a five-second timer that disables the shell, so it can be reused by
 * enabling it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class canonShellLarge : MonoBehaviour {
	public GameObject spaker;
	public GameObject projectile1;
	public float speed;
	bool init;
	public GameObject target;
	bool alreadyHit;

	private void OnEnable() {
		if (init) {
			GetComponent<Rigidbody> ().isKinematic = false;
			spaker.SetActive (false);
			projectile1.SetActive (true);
			projectile1.GetComponent<ParticleSystem> ().Simulate (0, true);
			projectile1.GetComponent<ParticleSystem> ().Play ();
			alreadyHit = false;
			StartCoroutine ("autoDeactive");
		}
	}
	
	// Use this for initialization
	void Start () {
		// Start repeats OnEnable's reset, because init is still false on the first enable.
		if (!init) {
			GetComponent<Rigidbody> ().isKinematic = false;
			spaker.SetActive (false);
			projectile1.SetActive (true);
			projectile1.GetComponent<ParticleSystem> ().Simulate (0, true);
			projectile1.GetComponent<ParticleSystem> ().Play ();
			alreadyHit = false;
			StartCoroutine ("autoDeactive");
			init = true;
		}
	}

	void Update () {
		// Comparing to false uses Unity's object truth test, so a destroyed target also counts as
		// missing and stops the trail.
		if (target == false) {
			projectile1.GetComponent<ParticleSystem> ().Stop ();
		}
		if (!alreadyHit && target != false) {
			GetComponent<Rigidbody> ().velocity = (target.transform.position - gameObject.transform.position).normalized * speed;
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "enemy" && !alreadyHit) {
			Debug.Log("enemyhit");
			GetComponent<Rigidbody> ().isKinematic = true;
			collision.gameObject.SetActive (false);
			// The enemy is disabled at once and destroyed 5 seconds later.
			Destroy (collision.gameObject, 5);
			projectile1.GetComponent<ParticleSystem> ().Stop ();
			projectile1.SetActive (false);
			spaker.SetActive (true);
			spaker.transform.position = collision.contacts [0].point;
			alreadyHit = true;
		}
	}

	IEnumerator autoDeactive() {
		while(true)
		{
			yield return new WaitForSeconds(5f);
			// Disabling the object stops this coroutine, so in practice the loop body runs once
			// per activation.
			gameObject.SetActive (false);
		}
	}
}
