/*
 * Pooled projectile. Each time it is enabled, it hides its spark, shows its mesh and makes sure it
 * has a gravity-free Rigidbody of mass 3. When it hits something, it moves the spark to the first
 * contact point, shows the spark and hides its own mesh. Two seconds after being enabled, it
 * removes the Rigidbody and deactivates itself, ready for reuse.
 */
using UnityEngine;
using System.Collections;

public class deactivateOnColl : MonoBehaviour {
	public GameObject spaker;
	void OnEnable(){
		spaker.SetActive(false);
		StartCoroutine("autoDeactive");
		gameObject.GetComponent<MeshRenderer>().enabled=true;
		if(!gameObject.GetComponent<Rigidbody>()){
		    gameObject.AddComponent<Rigidbody>();
		    gameObject.GetComponent<Rigidbody>().useGravity=false;
		    gameObject.GetComponent<Rigidbody>().mass=3;
		}
	}
	
	void FixedUpdate () {
	

	}
	void OnCollisionEnter(Collision collision){
		spaker.transform.position = collision.contacts[0].point;
		spaker.SetActive(true);
		gameObject.GetComponent<MeshRenderer>().enabled=false;
	}
	IEnumerator autoDeactive(){
		while(true){
			yield return new WaitForSeconds(2f);
			// Removes the physics body on deactivating, so the next OnEnable adds a fresh one.
			Destroy(GetComponent<Rigidbody>());
			gameObject.SetActive(false);
		}
	}
}
