/*
 * Shows the player's speed as a number and drives the speedometer animators from it. Above 80 it
 * asks the player's ballstop to slow the ball, and otherwise to stop slowing; both calls are
 * skipped while controller.ballslow is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class stopper : MonoBehaviour {
	rollBall playerSpeed;
	public GameObject numberDisplayer;
	public Animator textBlink;
	float theSpeedDisplay;

	bool init;
	void Start () {
		init = true;
		playerSpeed = controller.player.GetComponent<rollBall>();
	}
	
	void Update () {
		float displayNumber = 0;
		float multiple = playerSpeed.cSpeed * 0.017f;
		if (controller.player.GetComponent<damangeFX>().beginDetect){
		// The number stays 0 until damangeFX.beginDetect is set; otherwise the cast truncates 100
		// × cSpeed × 0.017, so cSpeed 50 shows 85 and triggers slowing.
		displayNumber = (int)(100f * multiple);
		}
		GetComponent<Animator>().speed = multiple * 30;
		numberDisplayer.GetComponent<Text>().text = displayNumber.ToString();

		if (displayNumber > 50){
			GetComponent<Animator>().SetBool("fast", true);
			textBlink.SetBool("fast", true);
		} else {
			GetComponent<Animator>().SetBool("fast", false);
			textBlink.SetBool("fast", false);
		}

		if (displayNumber > 80){
			if (!controller.ballslow){
			controller.player.GetComponent<ballstop>().slowing();
			} 
			} else {
			if (!controller.ballslow){
			controller.player.GetComponent<ballstop>().unslowing();
			}
			}

		if (controller.ballslow){
		GetComponent<Animator>().SetBool("slow", true);
		} else {
		GetComponent<Animator>().SetBool("slow", false);
		}
	}
}
