/*
 * Every second, hides the glowerSprite objects while controller.armsUp is true and shows them
 * while it is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cautionLights : MonoBehaviour {
	public Material on;
	public Material off;
	Material[] getMaterials;
	public GameObject[] glowerSprite;
	public int mn;
	bool init;

	private void OnEnable() {
		// Later enables turn every glower on at once and restart blink, which stops whenever the
		// object is disabled. The first enable is left to Start.
		if (init) {
			foreach (GameObject glower in glowerSprite) {
				glower.SetActive (true);
			}
			StartCoroutine ("blink");
		}
	}

	void Start () {
		init = true;
		StartCoroutine ("blink");
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator blink() {
		while(true)
		{
			if (controller.armsUp == true) {
				foreach(GameObject glower in glowerSprite)
				{
					glower.SetActive (false);
				}
			} else {
				foreach(GameObject glower in glowerSprite)
				{
					glower.SetActive (true);
				}
			}
			yield return new WaitForSeconds(1);
		}
	}
}
