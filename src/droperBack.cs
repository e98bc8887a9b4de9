/*
 * Every secondsCheck seconds, moves this object 25 behind and 10 above the player with a random z
 * offset. If a 100-unit ray down hits a platform, then with a 40% chance it moves the bomb pool
 * here and sets pBombpool's releaseNow flag.
 */
using UnityEngine;
using System.Collections;

public class droperBack : MonoBehaviour {
	public GameObject bombPool;
	public float secondsCheck=1;
	void Start () {
		StartCoroutine("maybeDrop");
	}
	IEnumerator maybeDrop(){
		while(true){
			transform.position=new Vector3(controller.player.transform.position.x-25,controller.player.transform.position.y+10,controller.player.transform.position.z+Random.Range(-5f,5f));
			Debug.DrawRay(transform.position, Vector3.down*50, Color.green);
			RaycastHit hit;
			if(Physics.Raycast(transform.position,-Vector3.up,out hit,100) && hit.collider.gameObject.tag=="platform" && (Random.value>0.6f)){
				bombPool.transform.position=transform.position;
				bombPool.GetComponent<pBombpool>().releaseNow=true;
			}	
			yield return new WaitForSeconds(secondsCheck);
		}
	}
}
