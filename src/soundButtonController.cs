/*
 * Shows one of two sound icons to match the setting stored in controllerStats at start; turnOn and
 * turnOff swap the icons and save the new setting there.
 */
using UnityEngine;

public class soundButtonController : MonoBehaviour {
public GameObject soundOn;
public GameObject soundOff;
public controllerStats getSettings; 
	
	void Start () {
		if (getSettings.getSound()){
			soundOn.SetActive(true);
			soundOff.SetActive(false);
		} else {
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}
	}

	public void turnOn(){
	soundOn.SetActive(true);
	soundOff.SetActive(false);
	getSettings.setSound(true);
	Debug.Log("set sound on");
	}

	public void turnOff(){
	soundOn.SetActive(false);
	soundOff.SetActive(true);
	getSettings.setSound(false);
	}
}
