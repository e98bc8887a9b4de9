using UnityEngine;


/// <summary>
/// Rocket that homes on the target's position captured at launch and hides itself on impact.
/// </summary>
public class rocketLauncher : MonoBehaviour {

	public float force;
	public bool launch;
	public ParticleSystem flames;
	public ParticleSystem exploder;
	ParticleSystem exploderInsta;
	public GameObject target;
	Vector3 targetPosition;

	void Awake () {
		flames.Stop(); //stop blaze
	}

	void Update () {
		if ( launch) {
			// The target position is taken once, so the rocket flies to where the target was, not
			// where it moves.
			targetPosition = target.transform.position;
			flames.Play(); //launch blaze
			gameObject.transform.LookAt(targetPosition);
			if ( !gameObject.GetComponent<Rigidbody>()) {
				gameObject.AddComponent<Rigidbody>();  //add rigid body
				gameObject.GetComponent<Rigidbody>().useGravity = false;  //don't use gravity for rocket
			}
			launch = false;
		}
		// The pull grows with distance, so the rocket accelerates hardest when it is far off.
		if (gameObject.GetComponent<Rigidbody>()) {
			gameObject.GetComponent<Rigidbody>().AddForce((targetPosition-transform.position) * force); 
		}
	}

	void OnCollisionEnter (Collision collision) {
		foreach (MeshRenderer m in transform.GetComponentsInChildren<MeshRenderer>()) {
			m.enabled = false;  
		}
		// Removing the body stops the Update push from running after impact.
		Destroy(gameObject.GetComponent<Rigidbody>()); // set for null reference error
		exploderInsta = Instantiate(exploder, collision.contacts[0].point, transform.rotation);
		if ( exploderInsta)
			Destroy(exploderInsta.gameObject,5f);
		// Deactivated rather than destroyed so the same rocket object can be launched again.
		gameObject.SetActive(false);  // important to switch this off instead of destroy!!
	}
}
