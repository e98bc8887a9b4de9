/*
 * Builds two mirrored columns of UI bars and lights a number of them every 0.1 seconds from the
 * rotation value read from rotateRamp. The right column grows with that value and the left column
 * grows with its distance from 720. Start fills moreBars with each original bar plus one copy,
 * clones that list into moreBars2, and lays both out with rising positions and heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class barsController : MonoBehaviour {
	public GameObject[] bars;
	public Transform barGroup;
	public List<GameObject> moreBars;
	public List<GameObject> moreBars2;
	public rotateRamp getSpeed;

	private void OnEnable() {
		// init is set only in Start, so the first OnEnable, which runs before Start, skips this
		// and leaves the launch to Start. Later re-enables restart the coroutine, because
		// disabling the object stops it.
		if (init) {
			StartCoroutine ("updateBars");
		}
	}
	bool init;
	// Use this for initialization
	void Start () {
		init = true;
		int tick = 0;

		foreach (GameObject bar in bars) {
			moreBars.Add (bar);
			bar.SetActive (false);
			// Each original is hidden and followed by its copy, so moreBars holds two entries per
			// original, in pairs.
			GameObject newGO = Instantiate (bar);
			newGO.transform.SetParent (this.gameObject.transform);
			newGO.SetActive(false);
			moreBars.Add (newGO);
		}
		foreach (GameObject bar in moreBars) {
			GameObject newGO = Instantiate (bar);
			newGO.transform.SetParent (this.gameObject.transform);
			moreBars2.Add (newGO);
		}
		foreach (GameObject bar in moreBars) {
			// Each bar sits 3.7 units further out and is 0.05 taller than the one before. For
			// example, tick 10 gives x 87 and a height scale of 0.7.
			bar.GetComponent<RectTransform>().localPosition = new Vector2 (50 + 3.7f*tick, 340);
			bar.GetComponent<RectTransform>().localScale = new Vector2 (3, 0.2f + (tick*.05f));
			tick++;
		}
		tick = 0;
		foreach (GameObject bar in moreBars2) {
			bar.GetComponent<RectTransform>().localPosition = new Vector2 (-270 - 3.7f*tick, 340);
			bar.GetComponent<RectTransform>().localScale = new Vector2 (3, 0.2f + (tick*.05f));
			tick++;
		}
		StartCoroutine ("updateBars");
	}
	IEnumerator updateBars() {
		while(true)
		{
			updateRight ();
			updateLeft ();
			yield return new WaitForSeconds (0.1f);
		}
	}
	void updateRight(){
		int barTicker = 0;
		// A rotation of 30 gives round(20), so 20 bars are lit. A count of 0 or less, or above 40,
		// lights none.
		int barCount = (int)Mathf.Round(2*getSpeed.returnRotation/3);
		foreach (GameObject bar in moreBars) {
			if (barTicker < barCount && barCount > 0 && barCount <= 40) {
				bar.SetActive (true);
			} else {
				bar.SetActive (false);
			}
			barTicker++;
		}
	}
	void updateLeft(){
		int barTicker = 0;
		// Mirror of the right side: a rotation of 690 gives round(2*30/3), so 20 bars are lit on
		// the left.
		int barCount = (int)Mathf.Round(2*(720 - getSpeed.returnRotation)/3);
		foreach (GameObject bar in moreBars2) {
			if (barTicker < barCount && barCount > 0 && barCount <= 40) {
				bar.SetActive (true);
			} else {
				bar.SetActive (false);
			}
			barTicker++;
		}
	}
}
