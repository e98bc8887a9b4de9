/*
 * Keeps a pool of size ammo copies, built in Start, and turns toward controller.player every
 * frame. While fireNow is set, fireRate launches one inactive round every 0.1 s along this
 * object's forward direction at speed. cour keeps the loop from being started twice and is cleared
 * on enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class droneFire : MonoBehaviour {

	public bool fireNow;
	bool cour;
	public float speed;
	public GameObject target;
	public List<GameObject> ammos;
	public GameObject ammo;
	public int size;
	GameObject obj;

	void OnEnable(){
		cour=false;
	}
	void Start(){
		for(int i=0;i<size;i++){
			obj = Instantiate(ammo);
			obj.transform.position=gameObject.transform.position;
			obj.SetActive(false);
			ammos.Add(obj);
		}
		target = controller.player;
	}
	void Update () {
		transform.LookAt(target.transform);
		if(fireNow && !cour){
			StartCoroutine("fireRate");
		}
	}
	void fire(){
		// Uses the first inactive round; if every round is active, no shot is fired on that tick.
		foreach(GameObject gam in ammos){
			if(!gam.activeSelf){
				gam.SetActive(true);
				gam.transform.position=gameObject.transform.position;
				gam.transform.rotation=Quaternion.LookRotation(transform.forward);
				gam.GetComponent<Rigidbody>().velocity=transform.forward*speed;
				break;
			}
		}
	}
	IEnumerator fireRate(){
		cour=true;
		while(true){
			fire();
			if(!fireNow){
				// StopAllCoroutines ends the loop once fireNow is cleared, but cour stays true, so
				// firing can only start again after the object is disabled and re-enabled.
				StopAllCoroutines();
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
