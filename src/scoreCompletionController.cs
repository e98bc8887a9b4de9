/*
 * Shows progress as the first stored score's share of 10000 in percent: 2500 shows "25.00 %",
 * 10000 or more shows "Game Completed!", and no positive score hides the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreCompletionController : MonoBehaviour {


	public GameObject message;
	public Text number;
	public controllerStats reference;
	string highScore;

	void Start () {
		float percent = (100 * reference.referenceScore[0] / 10000f);
		highScore = percent.ToString("F2");
		if ( float.Parse(highScore) >= 100) {
			message.SetActive(true);
			number.text = "Game Completed!";
		} else if ( reference.referenceScore[0] > 0) {
			message.SetActive(true);
			number.text = highScore + " %";
		}
		else 
			message.SetActive(false);
	}

}
