/*
 * Animates the ramp counter as a rolling odometer of text slots. Every half second the check
 * coroutine compares rampIndex minus 20 with the last seen value and sets spinNow on a change.
 * While it stays set, Update moves every slot down 5 units per frame, recycling and numbering
 * slots that reach the bottom and fading them by position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The score at top lelf
/// </summary>

public class scoreRotator : MonoBehaviour {

	public GameObject[] score;
	public int counter = 4;
	public int getScore;
	public int nowScore;
	public rampBuilder referenceScore;
	bool spinNow;

	// Use this for initialization
	void Start () {
		StartCoroutine("check");
	}
	
	// Update is called once per frame
	void Update () {
		if ( spinNow) {
			foreach (GameObject s in score) {
				Debug.Log("move");
				float move = s.GetComponent<RectTransform>().localPosition.y;
				move -= 5f;
				s.GetComponent<RectTransform>().localPosition = new Vector3(0,move,0);
				// These exact position tests only hit if slots start on multiples of 5; a slot at
				// −360 jumps to 240 and takes the next counter value.
				if ( s.GetComponent<RectTransform>().localPosition.y == -360) {
					s.GetComponent<RectTransform>().localPosition = new Vector3(0,240,0);
					counter++;
					s.GetComponent<Text>().text = counter.ToString();
				}
				if ( Mathf.Abs(s.GetComponent<RectTransform>().localPosition.y) == 120) { // brighten
					// Color channels run 0 to 1, so the green shade is 19/255, 1, 0.
					s.GetComponent<Text>().color = new Vector4(19/255f,1,00,0.3f);
				}
				if ( Mathf.Abs(s.GetComponent<RectTransform>().localPosition.y) == 240) { // dim
					s.GetComponent<Text>().color = new Vector4(19/255f,1,00,0.1f);
				}
				if ( s.GetComponent<RectTransform>().localPosition.y == 0) {
					s.GetComponent<Text>().color = new Vector4(19/255f,1,00,0.8f);
				}
			}
		}
	}

	IEnumerator check () {
		while (true) {
			getScore = referenceScore.rampIndex - 20;
			if ( getScore != nowScore) {
				spinNow = true;
				nowScore = getScore;
			} else
				spinNow = false;
			yield return new WaitForSeconds (0.5f);
		}
	}
}
