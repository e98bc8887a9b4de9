/*
 * Counts down on this object's Text and then arms two ship buttons. Setting restart shows both
 * buttons but keeps them disabled, and reset starts the countdown coroutine, which ticks once a
 * second until it passes zero, then enables the buttons and shows the activate messages. disableMe
 * plays the buttons' click animation, stops the countdown, hides the timer and starts delayPress,
 * which after 8 seconds clears controller.shipCalled and the text. Update hides each button when
 * its click animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class shipUI : MonoBehaviour {

	public float timeLimit;
	float timeNow;
	public Text message;
	public Text message2;
	public GameObject button;
	public GameObject button2;
	public bool expired;
	public bool restart;

	bool init;
	
	void Start () {
		GetComponent<Text>().text = string.Empty;
		button.SetActive(false);
		button2.SetActive(false);
	}

	void Update () {
		if (restart){
			message.text = "Pending";
			message2.text = "Pending";
			reset();
			restart = false;
			button.SetActive(true);
			button2.SetActive(true);
			button.GetComponent<Button>().interactable = false;
			button2.GetComponent<Button>().interactable = false;
		}
		if (button.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shipButtonClick")){
			// A normalizedTime above 0.99 means the click state has nearly reached its end, so the
			// button is hidden only after its animation has played out.
			if (button.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f){
				button.SetActive(false);
			}
		}
		if (button2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shipButtonClick")){
			if (button2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f){
				button2.SetActive(false);
			}
		}
	}

	IEnumerator countdown(){
		while (true){
		System.TimeSpan t = System.TimeSpan.FromSeconds(timeNow);

        // The format prints only arguments 1 and 2, minutes and seconds, each padded to two
        // digits, so 75 seconds shows 01:15.
        GetComponent<Text>().text = string.Format("{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		timeNow--;
		// timeNow is decremented after it is shown. With timeLimit 3 the text runs from 00:03 to
		// 00:00, and on that same tick timeNow becomes -1, so the activate state replaces the
		// 00:00.
		if (timeNow < 0){
			GetComponent<Text>().text = "Activate Frigate";
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().Rebind();
			StopCoroutine("countdown");
			message.text = "Activate";
			message2.text = "Activate";
			button.GetComponent<Animator>().SetTrigger("trigger");
			button2.GetComponent<Animator>().SetTrigger("trigger");
			button.GetComponent<Button>().interactable = true;
			button2.GetComponent<Button>().interactable = true;
		}
		yield return new WaitForSeconds(1);
	}
	}

	public void disableMe(){
		button.GetComponent<Animator>().SetTrigger("click");
		button2.GetComponent<Animator>().SetTrigger("click");
		StartCoroutine("delayPress");
		StopCoroutine("countdown");
		GetComponent<Text>().color = new Vector4(0,0,0,0);
	}

	IEnumerator delayPress(){
	while (true){
		yield return new WaitForSeconds(8f);
		GetComponent<Animator>().enabled = false;
		controller.shipCalled = false;
		GetComponent<Text>().text = string.Empty;
		StopCoroutine("delayPress");
	}
	}

	 void reset(){
		GetComponent<Animator>().enabled = false;
		expired = false;
		timeNow = timeLimit;
		StartCoroutine("countdown");
		GetComponent<Text>().color = new Vector4(255f/255f, 129f/255f, 35f/255f, 169f/255f); //Alpha(0.663)
	}

}
