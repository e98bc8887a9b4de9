/*
 * Swaps the object's renderer material between Off and On every delay seconds, starting once
 * StartC is set true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blink : MonoBehaviour {
	public bool StartC;
	public Material On, Off;
	public float delay = 1; 

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Clearing StartC right away means the coroutine starts once per request, not once per
		// frame.
		if (StartC) {
			StartCoroutine ("blinkStart");
			StartC = false;
		}
	}

	private bool isOn = true;
	
	IEnumerator blinkStart() {
		while (true) {
			if (isOn) {
				gameObject.GetComponent<Renderer>().material = Off;
				isOn = false;
			} else {
				gameObject.GetComponent<Renderer>().material = On;
				isOn = true;
			}
			yield return new WaitForSeconds(delay);
		}
	}
}
