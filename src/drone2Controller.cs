/*
 * Each time it is enabled, the drone shows EMPTracker, resets to local (0, 22.81, 72) and gets a
 * weightless Rigidbody with no angular drag. Update pushes it by speed on X and Z each frame. Once
 * its local z falls below 30, it activates the EMP, and 3 s later it removes the Rigidbody and
 * deactivates itself, so the next OnEnable can add a new one.
 */
using UnityEngine;
using System.Collections;

public class drone2Controller : MonoBehaviour {
	public float speed;
	public GameObject EMP;
	public GameObject EMPTracker;
	void OnEnable(){
		EMPTracker.SetActive(true);
		gameObject.transform.localPosition=new Vector3(0,22.81f,72);
		gameObject.AddComponent(typeof(Rigidbody));
			GetComponent<Rigidbody>().angularDrag=0;
			GetComponent<Rigidbody>().useGravity=false;
	}
	void Update () {
		GetComponent<Rigidbody>().AddForce(speed,0,speed);
		if(gameObject.transform.localPosition.z<30){
			EMP.SetActive(true);
			StartCoroutine("deactivate");
		}
	}
	IEnumerator deactivate(){
		while(true){
			yield return new WaitForSeconds(3);
			Destroy(GetComponent<Rigidbody>());
			gameObject.SetActive(false);
		}
	}
}
