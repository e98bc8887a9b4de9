/*
 * Moves the player marble each physics step: an x impulse from tilt, or the vertical axis in
 * debug, scaled by force and by dir, which is −1 in virus mode, plus a steady downward push. Jumps
 * are gated by a cooldown, and accelerate boosts force while the fast coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class rollBall : MonoBehaviour {
	
	public float force = 3;
	float jump = 110;
	public GameObject jumpPS;
	public bool jumpEnabled;
	public float direction = 1;
	public float dir = 1; //virus mode
	public bool debugController;
	int timeAcc = 5;
	public float acclerationMuliplier = 4;
	public bool acceleratable = true;
	public bool accelerate;
	public bool isAcc;
	public float jumpRate;
	float jumpRateTmp;
	public int cSpeed; //current speed

	void FixedUpdate () {
		cSpeed = (int)GetComponent<Rigidbody>().velocity.magnitude;
		if ( controller.virus) // maze mode enabled  
			dir = -1;
		else
			dir = 1;
		if (Input.GetButton("Jump") && jumpRateTmp < Time.time) {  // jump enabled
			jumping();
		}
		if ( debugController && acceleratable) {  // keyboard inputs for debug
			// Keyboard input needs acceleratable too; otherwise tilt is used even in debug.
			transform.GetComponent<Rigidbody>().AddForce(new Vector3 (dir * force * -Input.GetAxis ("Vertical"), -2f,0f),ForceMode.Impulse);
        }else
			transform.GetComponent<Rigidbody>().AddForce(new Vector3(dir * force * -Input.acceleration.y, -5f,0f),ForceMode.Impulse); // tilt inputs by player
		
		float speed = transform.GetComponent<Rigidbody>().velocity.magnitude;
		// Example: speed 10 with a 0.02 s step gives volume 0.3.
		transform.GetComponents<AudioSource>()[0].volume = speed * Time.deltaTime * 1.5f;

		if ( accelerate) {
			gameObject.GetComponent<marbleMode>().redFlash = true;
			isAcc = true;
			force = force * acclerationMuliplier;
			StartCoroutine("fast");
			accelerate = false;
		}
	}

	public void jumping () {
		if ( jumpEnabled) { 
			jumpPS.GetComponent<ParticleSystem>().Play();  // jump particle
			jumpPS.GetComponent<AudioSource>().Play();  // jump sound
			GetComponent<Animator>().SetTrigger("jump");  //jump animaion
			GetComponent<Animator>().SetBool("morning", !controller.isNight);
			jumpRateTmp = Time.time + jumpRate;  // jump delay
			transform.GetComponent<Rigidbody>().AddForce(0, jump, (Input.GetAxis("Horizontal") + Input.acceleration.x) * jump, ForceMode.Impulse); // jump
		}
	}
	
	/// <summary>
	/// Counts timeAcc down from 5 with one-second waits, so a boost, e.g. force 3 to 12, lasts
	/// about five seconds before it is divided back.
	/// </summary>
	IEnumerator fast () { // acceleration timer
		while ( timeAcc > 0){
			timeAcc--;
			yield return new WaitForSeconds(1);
		}
			isAcc = false;
			force = force / acclerationMuliplier;
			timeAcc = 5;     // reset 
			GetComponent<marbleMode>().redFlash = false; // disable flash
	}
}
