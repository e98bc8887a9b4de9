/*
 * Sets up the title scene. Awake initialises the RampRater data, then Start forces high graphics,
 * a 576×1024 fullscreen resolution and the fence up, and sets controller.camera. Each frame,
 * cameraNumber 1 selects camera 1 with the bot, the drone and ramp pool 1. cameraNumber 2 selects
 * camera 2 with ramp pool 2. Any other value leaves the scene unchanged.
 */
using UnityEngine;

public class ControllerTitle : MonoBehaviour 
{

	public GameObject rampPool1;
	public GameObject rampPool2;
	public GameObject drone;
	public GameObject botCtrl;
	public GameObject cameraMain;
	public bool debug;
	public Camera cam1;
	public Camera cam2;
	public int cameraNumber = 1;

	void Awake()
	{
		RampRater.initalizeData ();
	}
	void Start()
	{
		controller.highGraphics = true;
        Screen.SetResolution(576, 1024, true );
		controller.fenseUp = true;
		controller.camera = cameraMain;
	}


	void Update()
	{
		switch (cameraNumber)
		{
		case 1:
			// Both cameras are turned off first so only the chosen one renders.
			disableAllCamera();
			cam1.enabled = true;
			botCtrl.SetActive(true);
			drone.SetActive(true);
			rampPool1.SetActive(true);
			rampPool2.SetActive(false);
			break;
		case 2:
			disableAllCamera();
			cam2.enabled = true;
			botCtrl.SetActive(false);
			drone.SetActive(false);
			rampPool2.SetActive(true);
			rampPool1.SetActive(false);
			break;
		default:
			break;
		}
	}

	void disableAllCamera()
	{
		cam1.enabled = false;
		cam2.enabled = false;
	}
}
