/*
 * Handles the player ball's landing, falling death and damage effects. Until it first touches a
 * "platform", the ball gets an extra downward push and rollBall stays disabled. That first touch
 * sets beginDetect, marks the game as started and enables rolling. detectRamp polls every 0.25 s:
 * it switches the electric effect from controller.virus and kills the player when no ground is
 * found below for several ticks. killEarly kills the player if no platform is touched within 5 s.
 * Collisions start flames, play the impact sound (AudioSource 0) and switch electric damage, which
 * uses AudioSource 3.
 */
using UnityEngine;
using System.Collections;

public class damangeFX : MonoBehaviour {
	public GameObject lights;
	public GameObject damageFX;
	public GameObject damageFlame;
	RaycastHit hit;
	public bool beginDetect;
	bool init;
	int flameTime;
	
	void OnEnable(){
		if(init){
			// This branch only runs on re-enables, because Start sets init after doing the first
			// setup itself.
			controller.emission(damageFlame.GetComponent<ParticleSystem>(),false);
			StartCoroutine("detectRamp");
			StartCoroutine("killEarly");
		}
	}
	void Start () {
		controller.emission(damageFlame.GetComponent<ParticleSystem>(),false);
        GetComponent<rollBall>().enabled = false;
		init = true;
		StartCoroutine("detectRamp");
		StartCoroutine("killEarly");
	}
	void Update () {
		Debug.DrawRay(transform.position,Vector3.down*10,Color.green);
		// Until the first platform contact, a constant extra downward force of 40 is added every
		// frame.
		if(!beginDetect){
        	GetComponent<Rigidbody>().AddForce(0,-40,0);
        }
    }
	IEnumerator killEarly(){
		yield return new WaitForSeconds(5);
		if (!beginDetect){
			controller.playerDead=true;
			controller.player.GetComponents<AudioSource>()[0].Stop();
		}
	}
	/// <summary>
	/// timeout is reset to 4 on each tick where a 20-unit ray finds ground. Each tick without
	/// ground counts down, so 5 misses in a row (4 to -1, about 1.25 s) kill the player. The
	/// starting value of 20 allows 21 misses before the first ground hit. Once playerDead is set,
	/// every tick counts as a miss.
	/// </summary>
	IEnumerator detectRamp(){
		int timeout=20;
		while(true){
			if (controller.virus){
				electricDamage(true);
			}
			else{
				electricDamage(false);
			}
			if (!controller.playerDead && beginDetect && Physics.Raycast(transform.position, Vector3.down, out hit,20)){
				timeout=4;
			}
			else if (beginDetect){
				timeout--;
				if (timeout<0){
                    controller.playerDead = true;
					controller.player.GetComponents<AudioSource>()[0].Stop();
				}
			}
			yield return new WaitForSeconds(0.25f);
		}
	}
	void OnCollisionEnter(Collision collision){
		// Flames only start with high graphics on and when they are not already emitting, so a
		// burning ball does not restart its timer.
		if(collision.gameObject.tag == "firewall" && controller.highGraphics && !controller.getemission(damageFlame.GetComponent<ParticleSystem>())){
			if(!damageFlame.GetComponent<AudioSource>().isPlaying){
				damageFlame.GetComponent<AudioSource>().Play();
			}
			controller.emission(damageFlame.GetComponent<ParticleSystem>(),true);
			StartCoroutine("putOutFlames");
        }
		if(collision.gameObject.tag == "platform"){
			beginDetect=true;
			controller.gameStarted=true;
            GetComponent<rollBall>().enabled = true;
		}
        transform.GetComponents<AudioSource>()[0].Play();
		// Any collision with something other than an enemy projectile first turns the electric
		// effect off; a pbomb check below may turn it back on.
		if (collision.gameObject.tag == "enemyProj"){
			electricDamage(true);
		}
		else{
			electricDamage(false);
		}
		if(collision.gameObject.tag == "pbomb"){
			// A pbomb that has a timeBomb only does damage while it is exploding; otherwise a
			// pRocketCollide is read and does damage once hasCollided is set.
			if(collision.gameObject.GetComponent<timeBomb>()){
				if(collision.gameObject.GetComponent<timeBomb>().exploding){
					electricDamage(true);
				}
				else{
					electricDamage(false);
				}
			}
			else if(collision.gameObject.GetComponent<pRocketCollide>().hasCollided){
				electricDamage(true);
			}
			else{
				electricDamage(false);
			}
		}
	}
	public void electricDamage(bool on){
		if (on){
			// Starting the zap sound at a random point in its first 0.4 s makes repeated hits
			// sound different.
			transform.GetComponents<AudioSource>()[3].time=Random.Range(0,0.4f);
			transform.GetComponents<AudioSource>()[3].Play();
			damageFX.GetComponent<ParticleSystem>().Play();
		}
		else{
			transform.GetComponents<AudioSource>()[3].Stop();
			damageFX.GetComponent<ParticleSystem>().Stop();
		}
	}
	/// <summary>
	/// flameTime counts 2, 1, 0, -1, one step per second, so emission is switched off on the fourth
	/// tick, about 3 s after the flames start.
	/// </summary>
	IEnumerator putOutFlames(){
		flameTime=2;
		while(true){
			if(flameTime<0){
				controller.emission(damageFlame.GetComponent<ParticleSystem>(),false);
				StopCoroutine("putOutFlames");
			}
			else{
				flameTime--;
			}
			yield return new WaitForSeconds(1);
		}
	}
}
