/*
 * Launches a single rocket at a target. The projectile instance is parented to this object, and
 * FixedUpdate keeps it at this object's position and rotation while it has no Rigidbody. Setting
 * launchNow while ready activates the projectile, plays the first audio source, captures the
 * target position and aims at it. Until impact, each frame adds a force toward that captured
 * point. When pRocketCollide reports a hit, the spent projectile is destroyed after five seconds
 * and a fresh inactive one replaces it.
 */
using UnityEngine;

public class pRocketAgent : MonoBehaviour {

	AudioSource[] AS;

	public bool ready = true;
	public bool launchNow = false;
	public GameObject target;
	public float force = 400f;

	Vector3 targetPosition;
	GameObject projectile;
	public GameObject projectilePF;

	int timer = 0;

	// Use this for initialization
	void Start () {
		AS = gameObject.GetComponents<AudioSource>();
		projectile = Instantiate(projectilePF);
		projectile.transform.parent = gameObject.transform;
		projectile.GetComponent<pRocketCollide>().flame.Stop();
		projectile.SetActive(false);
		}

		void FixedUpdate(){
			if(!projectile.GetComponent<Rigidbody>()){
				projectile.transform.position = this.transform.position;
	    	    projectile.transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);				
				}
			}
	
	// Update is called once per frame
	void Update () {

		// A launch request made while a rocket is in flight is dropped, not queued.
		if(launchNow && !ready){
			launchNow = false;
			}

		if(launchNow){
			AS[0].Play();

			ready = false;
			projectile.SetActive(true);
			projectile.transform.position = gameObject.transform.position;
			// The target position is captured once, so the rocket does not follow a target that
			// moves after launch.
			targetPosition = target.transform.position;//this is the ref to where the projectile is target
			projectile.GetComponent<pRocketCollide>().flame.Play();
			projectile.transform.LookAt(targetPosition);
			launchNow = false;
			}

		if(projectile.GetComponent<pRocketCollide>().hasCollided){
			Destroy(projectile, 5.0f);
			projectile = Instantiate(projectilePF);
			projectile.transform.parent = gameObject.transform;
			projectile.GetComponent<pRocketCollide>().flame.Stop();
			projectile.SetActive(false);
			ready = true;			
			}

		if(!ready){
			// The force grows with the distance: 10 units away at force 400 gives 4000 along the
			// offset.
			projectile.GetComponent<Rigidbody>().AddForce((targetPosition - projectile.transform.position) * force);	
			}

		}
	}
