using UnityEngine;

/// <summary>
/// Pickup that vanishes on touch but stays alive until its sound finishes, then destroys itself.
/// </summary>
public class removeOnColl : MonoBehaviour {

	bool picked;
	public GameObject spark;

	void Update () {
		if ( !GetComponent<AudioSource>().isPlaying && picked) // kill when sound finished
			Destroy(this.gameObject);
	}

	void OnCollisionEnter (Collision collision) {
		if ( collision.gameObject.tag == "Player") {
			// Disables self-removal so the object is not gone before the sound ends.
			GetComponent<killMyself>().enabled = false;
			Destroy(GetComponent<Animator>());
			if ( GetComponent<Light>())
				Destroy(GetComponent<Light>());
			Instantiate(spark, transform.position, spark.transform.rotation);
			GetComponent<AudioSource>().Play();
			MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer m in mr) // get rid of all meshes
				m.enabled = false;
			SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer s in sr) // get rid of all bullseyes
				s.enabled = false;
			// With the collider off the player cannot trigger the pickup a second time while the
			// sound plays.
			GetComponent<BoxCollider>().enabled = false;  //got to turn off box collider because audio keeps playing
			picked = true;
		}
	}
}
