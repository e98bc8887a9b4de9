/*
 * Every 0.1 s while controller.player exists, measures the distance to the player and opens the
 * animator within 15 units, closing it beyond that; the sound plays once per approach. The public
 * distance field is also read by sinkLightController.
 */
using UnityEngine;
using System.Collections;

public class sinkController : MonoBehaviour {
private bool hasPlayedAudio;
public GameObject target;
public float distance;
private float distanceLimit = 15;

	
	void Start () {
		GetComponent<Animator>().Rebind();
		target = controller.player;
		StartCoroutine("check");
	}
	
	IEnumerator check(){
		while (controller.player){
			distance = (target.transform.position - transform.position).magnitude;
		if  (distance <  distanceLimit) {
			if (!GetComponent<AudioSource>().isPlaying && !hasPlayedAudio){
				GetComponent<AudioSource>().Play();
				hasPlayedAudio = true;
			}
			GetComponent<Animator>().SetBool("open", true);
			GetComponent<Animator>().SetBool("close", false);
			} else {
			hasPlayedAudio = false;
			GetComponent<Animator>().SetBool("close", true);
			GetComponent<Animator>().SetBool("open", false);
			}
		yield return new WaitForSeconds(0.1f);
		}
	}
}
