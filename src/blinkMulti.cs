/*
 * Acts as a proximity mine. Every 0.25 seconds detect checks the player's distance; within 5 units
 * it shows the alert materials and counts blowN down, and otherwise it resets the count. When the
 * count drops below zero, Update stops detection, pushes the player with an explosion force and
 * starts blow. blow hides the mesh, applies electric damage and plays sound and particles, then
 * shuts them off five seconds later. The countdown start is taken from controller.mineTimer every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinkMulti : MonoBehaviour {
	Material[] getMaterials;
	public GameObject player;
	bool isOn;
	public Material on, off, main, alert;
	public int mn, mnA;
	int blowN;
	public bool blowNow;
	int blowNSet = 4;
	int blowTime;
	public GameObject exploder;
	bool init;

	private void OnEnable() {
		if (init) {
			GetComponent<MeshRenderer> ().enabled = true;
			blowN = blowNSet;
			exploder.SetActive (false);
			StartCoroutine ("detect");
		}
	}

	void Start () {
		blowN = blowNSet;
		exploder.SetActive (false);
		StartCoroutine ("detect");
		init = true;
	}
	// Update is called once per frame
	void Update () {
		// Because this is read every frame, a change to controller.mineTimer applies at the next
		// reset of blowN.
		blowNSet = controller.mineTimer;
		if (controller.minePass) {
			this.gameObject.layer = 15;
		} else {
			this.gameObject.layer = 9;
		}
		// With a timer of 4, the player must stay in range for five detect ticks (4, 3, 2, 1, 0,
		// then -1), about 1.25 seconds, before this fires.
		if (blowN < 0 && blowNow == false) {
			blowTime = 0;
			blowNow = true;
			StopCoroutine ("detect");
		}
		if (blowNow == true) {
			blowNow = false;
			// Setting blowN to 100 keeps the below-zero check from firing again while blow runs.
			blowN = 100;
			controller.player.GetComponent<Rigidbody>().AddExplosionForce(15000, transform.position, 10, 1.5f);
			StartCoroutine ("blow");
		}
	}
	IEnumerator blow() {
		while(true)
		{
			// blowTime counts one-second steps, so the effect starts at step 0 and is shut off at
			// step 5.
			if (blowTime == 0) {
				GetComponent<MeshRenderer> ().enabled = false;
				//play damage sound
				//make player "die"
				controller.player.GetComponent<damangeFX>().electricDamage(on);
				GetComponents<AudioSource> ()[0].Play ();
				exploder.SetActive (true);
				exploder.GetComponent<ParticleSystem>().Simulate(0);
				exploder.GetComponent<ParticleSystem>().Play (); 
			}
			if (blowTime == 5) {
				transform.GetComponent<AudioSource> ().Stop ();
				exploder.SetActive (false);
				StopCoroutine ("blow");
			}
			blowTime++;
			yield return new WaitForSeconds(1f);
		}
	}

	IEnumerator detect() {
		while(controller.player != null)
		{
			//search mode
			if (controller.playerDistance (this.gameObject) < 5f) {
				controller.mine = true;
				//alert mode
				blowN --;
				// sharedMaterials returns a copy of the array, so the changed array must be assigned back.
				getMaterials = gameObject.GetComponent<MeshRenderer> ().sharedMaterials;
				getMaterials [mnA] = alert;
				getMaterials [mn] = on;
				gameObject.GetComponent<MeshRenderer> ().materials = getMaterials;
			} else {
				blowN = blowNSet;
				getMaterials = gameObject.GetComponent<MeshRenderer> ().sharedMaterials;
				getMaterials [mn] = off;
				getMaterials [mnA] = main;
				gameObject.GetComponent<MeshRenderer> ().materials = getMaterials;
			}
			yield return new WaitForSeconds(0.25f);
		}
	}
}
