/*
 * Drives a two-way pusher whose Animator holds a "forward" boolean. Start and each later enable
 * pick forward or inverse at random and restart from "Pusher2Nutral". Each frame Update enables
 * the first BoxCollider when forward and the second otherwise, and shows t1 or t2 only with high
 * graphics. It also fires the arms "change" trigger whenever forward differs from the last value
 * seen. Objects that hit the pusher receive an explosion force.
 */
using UnityEngine;

public class pusher2Controller : MonoBehaviour {

	public GameObject t1;
	public GameObject t2;
	public Animator arms;

	Animator self;

	public BoxCollider[] colliders;
	bool init = false;
	bool currentState = true;

	/// <summary>
	/// Guarded by init because Start does this same setup on the first enable.
	/// </summary>
	void OnEnable(){
		if (init) {
			self = GetComponent<Animator> ();
			colliders = GetComponents<BoxCollider> ();
			currentState = true;

						if (Random.value > 0.5f) {
								self.SetBool ("inverse", true);
								self.SetBool ("forward", false);
						} else {
								self.SetBool ("inverse", false);
								self.SetBool ("forward", true);
						}

						self.Play("Pusher2Nutral", 0);	
				}
		}

	// Use this for initialization
	void Start () {		

		colliders = GetComponents<BoxCollider> ();

		init = true;
		self = GetComponent<Animator>();


		if(Random.value > 0.5f){
			self.SetBool("inverse", true);
			self.SetBool("forward", false);
			}
		else{
			self.SetBool("inverse", false);
			self.SetBool("forward", true);
			}

		self.Play("Pusher2Nutral", 0);
		}
	
	// Update is called once per frame
	void Update () {
		// currentState starts true, so a random inverse start fires "change" on the first frame.
		if(currentState != self.GetBool("forward")){						
			arms.SetTrigger("change");			
		}

		if(self.GetBool("forward")){
			// Requires at least two BoxComponents on this object: index 0 is used for forward,
			// index 1 for inverse.
			colliders[0].enabled = true;
			colliders[1].enabled = false;
			if(!controller.highGraphics){
				t1.SetActive(false);
				t2.SetActive(false);
				}
			else{
				t1.SetActive(true);
				t2.SetActive(false);
				}

			currentState = self.GetBool("forward");
			}

		else{
			colliders[0].enabled = false;
			colliders[1].enabled = true;
			if(!controller.highGraphics){
				t1.SetActive(false);
				t2.SetActive(false);
				}
			else{
				t1.SetActive(false);
				t2.SetActive(true);
				}

			currentState = self.GetBool("forward");
			}
		}

	void OnCollisionEnter(Collision c){
		// The other object must have a Rigidbody; the force is 1000 with radius 5 and an upward
		// modifier of 2.
		c.gameObject.GetComponent<Rigidbody>().AddExplosionForce(1000f, transform.position, 5f, 2f);			
		}
	}
