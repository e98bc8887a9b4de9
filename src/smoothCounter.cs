/*
 * Animates the number in UIText toward setTo. A new target is noticed because setTo differs from
 * isNow, the last accepted target; currentNumber then moves in steps of one fiftieth of the gap,
 * at most one step per frame, with a sound playing until it stops.
 */
using UnityEngine;
using UnityEngine.UI;


public class smoothCounter : MonoBehaviour {
	public GameObject UIText;
	public float currentNumber;
	public float setTo;
	float isNow;
	float timeNext;
	float forward;
	float timeRate = 0.001f;
	bool stop;
	float isNowABS;
	
	void Update(){
		if (setTo != isNow){

			if (currentNumber < setTo){
				forward = 1;
			} else 
			if (currentNumber > setTo){
				forward = -1;
			}
			isNow = setTo;
			isNowABS = Mathf.Abs(setTo - currentNumber);
			timeNext = Time.time + timeRate;
			stop = false;
		GetComponent<AudioSource>().Play();
		}
		if (stop){
			GetComponent<AudioSource>().Stop();
		}
		if (Time.time > timeNext){
			if (!stop){
			if (forward == -1)
				{
				// Each step is the gap divided by 0.05 / 0.001 = 50, so counting from 0 to 100
				// adds 2 per step.
				currentNumber -= isNowABS / (0.05f / timeRate);
				}
			if (forward == 1)
				{
				currentNumber += isNowABS / (0.05f / timeRate);
				}
			timeNext += timeRate;
			UIText.GetComponent<Text>().text = currentNumber.ToString("F0");
			if (forward == 1){
				// The stop test is strict, so the counter takes one step past the target and the
				// text is then set to the exact target. Counting from 0 to 100 ends with
				// currentNumber at 102 and the text showing 100.
				if (currentNumber > isNow){
				stop = true;
				UIText.GetComponent<Text>().text = isNow.ToString("F0");
				}
			}
			if (forward == -1){
				if (currentNumber < isNow){
				stop = true;
				UIText.GetComponent<Text>().text = isNow.ToString("F0");
				}
			}
			
			if (setTo != isNow){
			stop = true;
			}

			}
		}
	}
}
