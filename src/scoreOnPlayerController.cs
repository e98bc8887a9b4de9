/*
 * Pops a milestone message each time the live score passes the next threshold, which advances in
 * fixed steps.
 */
using UnityEngine;

public class scoreOnPlayerController : MonoBehaviour {

	float increments = 100;
	float multiplier;
	public TextMesh textMesh;
	public AudioSource textAudio;

	void Start () {
		// The step is captured before the checkpoint offset is added, so with a checkpoint of 450
		// thresholds run 550, 650, 750.
		multiplier = increments;
		if ( controller.enableCheckpoint) { // continue from checkpoint
			increments = controller.controllercontroller.GetComponent<controllerStats>().getCheckPoint() + increments;
			Debug.Log("increments = " + increments);
		}
	}

	void Update () {
		if ( controller.gameCanvas.GetComponent<Score>().actualScore > increments) {
			if (controller.partyMode)
				controller.controllercontroller.party();
			if ( controller.gameStarted){  // not start page
				textAudio.Play();
				textMesh.text = increments + "!";
				GetComponent<Animator>().SetTrigger("trigger");
			}
			// Only one threshold advances per frame, so a large jump in score catches up over
			// several frames.
			increments = increments + multiplier;
		}
	}
}
