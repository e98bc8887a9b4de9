/*
 * Drops a powerup onto a platform. Until the first platform contact, a downward force of 20 is
 * added every frame; after contact, its rotation is held level.
 */
using UnityEngine;

public class powerupController : MonoBehaviour {

	public bool disableTimeout;
	bool touchdown;
	bool init = false;
	Vector3 initHight;

	/// <summary>
	/// On a reuse after Start, clears the landing state and restores the starting local position.
	/// </summary>
	void OnEnable(){
		if (init) {
						touchdown = false;
			            this.transform.localPosition = initHight;
				} 
		}

	// Use this for initialization
	void Start () {
		init = true;
		touchdown = false;
		initHight = transform.localPosition;
		}
	
	// Update is called once per frame
	void Update () {
		if(!touchdown){
			GetComponent<Rigidbody>().AddForce(0, -20.0f, 0);
			}
		else{
			transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			}
		}

		void OnCollisionEnter(Collision collision){
			if(collision.gameObject.tag == "platform" && !touchdown){
				GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
				// With the timeout on, killMyself is enabled and the powerup is reparented under
				// controller.rampPool's transform.
				if(!disableTimeout){
					GetComponent<killMyself>().enabled = true;
					transform.parent = controller.rampPool.transform;
				}
				touchdown = true;
				GetComponent<Animator>().SetTrigger("trigger");
			}
		}
	}
