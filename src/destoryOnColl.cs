/*
 * One-shot projectile: on any collision it spawns a spark copy at the first contact point and
 * destroys itself; if it hits nothing, it is destroyed after 2 s.
 */
using UnityEngine;
using System.Collections;

public class destoryOnColl : MonoBehaviour {
	public GameObject spaker;
	void Start(){
		StartCoroutine("autoDeactive");
	}
	void OnCollisionEnter(Collision collision){
		Debug.Log(collision.gameObject.name);
		GameObject spark = Instantiate(spaker);
		spark.transform.position = collision.contacts[0].point;
	    Destroy(gameObject);
	}
	IEnumerator autoDeactive(){
		while(true){
			yield return new WaitForSeconds(2f);
		    Destroy(gameObject);
		}
	}
}
