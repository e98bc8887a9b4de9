/*
 * When the rocket collides, it hides every child mesh and stops the flame. It also makes the body
 * kinematic, shows the blast, and stores the collision along with a hasCollided flag that
 * pRocketAgent polls. Setting Startc passes a one-shot start to the blink component on blinkers.
 */
using UnityEngine;

public class pRocketCollide : MonoBehaviour {

	public bool hasCollided;
	public bool Startc;
	public GameObject blinkers;
	public ParticleSystem flame;
	public GameObject blast;
	public Collision smasher;

	// Update is called once per frame
	void Update () {
		if(Startc){
			blinkers.GetComponent<blink>().StartC = true;
			Startc = false;
			}
		}

	void OnCollisionEnter(Collision collision){
		foreach (MeshRenderer mr in gameObject.GetComponentsInChildren<MeshRenderer>()) {
			mr.enabled = false;
			}
		flame.Stop();
		GetComponent<Rigidbody>().isKinematic = true;
		blast.SetActive(true);
		smasher = collision;
		hasCollided = true;
		}
	}
