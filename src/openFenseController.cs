/*
 * Fires the Animator "switch" trigger over and over, waiting a random one to three seconds between
 * firings.
 */
using UnityEngine;
using System.Collections;

public class openFenseController : MonoBehaviour {

	float mint = 1.0f;
	float maxt = 3.0f;
	bool init = false;

	/// <summary>
	/// Coroutines stop when the object is disabled, so re-enabling restarts the loop, but only
	/// after Start has run once.
	/// </summary>
	void OnEnable(){
		if(init){
			StartCoroutine("switcher");
			}
		}

	// Use this for initialization
	void Start () {
		init = true;
		StartCoroutine("switcher");
		}
	
	IEnumerator switcher () {
		float returnTime = 0f;
		while (true) {
			returnTime = Random.Range(mint, maxt);
			GetComponent<Animator>().SetTrigger("switch");
			yield return new WaitForSeconds(returnTime);
			}
		}
}
