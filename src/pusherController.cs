/*
 * Moves a pusher head back and forth along its local x axis. Start, and every later enable, reset
 * the head to its local origin and start reverseHead, which runs every 0.01 seconds.
 */
using UnityEngine;
using System.Collections;

public class pusherController : MonoBehaviour {

	public GameObject movingHead;
	public float direction = 1;
	bool reverse;
	float speed = 1;

	public ParticleSystem smoke;

	bool init = false;

	/// <summary>
	/// Coroutines stop on disable, so re-enabling restarts the loop and resets the head, but only
	/// after Start has run.
	/// </summary>
	void OnEnable(){
		if (init) {
			smoke.enableEmission = false;
			reverse = false;		
			StartCoroutine("reverseHead");
			movingHead.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				}
		}

	// Use this for initialization
	void Start () {
		init = true;
		smoke.enableEmission = false;
		reverse = false;		
		StartCoroutine("reverseHead");
		movingHead.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}

	/// <summary>
	/// Differs from reverseHead only in snapping the head back to the origin at the far end instead
	/// of driving it back.
	/// </summary>
	IEnumerator moveHead () {		
		while (true) {
			if(movingHead.transform.localPosition.x > -6.0f && !reverse){
				smoke.enableEmission = true;
				movingHead.GetComponent<Rigidbody>().velocity = movingHead.transform.TransformDirection(-5.0f, 0.0f, 0.0f);
				}
			else{
				reverse = true;
				movingHead.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				}

			if(movingHead.transform.localPosition.x < 0.0f && reverse){
				smoke.enableEmission = false;
				movingHead.GetComponent<Rigidbody>().velocity = movingHead.transform.TransformDirection(5.0f, 0.0f, 0.0f);
				}
			else{
				reverse = false;
				}


			yield return new WaitForSeconds(0.01f);
			}
		}
	/// <summary>
	/// Moving out: while x is above -6 and not reversing, velocity is 5 along the head's own
	/// negative x, with smoke on.
	/// </summary>
	IEnumerator reverseHead () {		
		while (true) {
			if(movingHead.transform.localPosition.x > -6.0f && !reverse){
				smoke.enableEmission = true;
				movingHead.GetComponent<Rigidbody>().velocity = movingHead.transform.TransformDirection(-5.0f, 0.0f, 0.0f);
				}
			else{
				// Past -6 the direction flips, and the second check drives the head back at 5 with
				// smoke off.
				reverse = true;

				}

			if(movingHead.transform.localPosition.x < 0.0f && reverse){
				smoke.enableEmission = false;
				movingHead.GetComponent<Rigidbody>().velocity = movingHead.transform.TransformDirection(5.0f, 0.0f, 0.0f);
				}
			else{
				// Once x reaches 0, reverse clears and the next tick drives the head out again.
				reverse = false;
				}
			
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	}
