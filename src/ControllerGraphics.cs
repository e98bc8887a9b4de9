/*
 * Applies the graphics quality once, on the first Update, based on
 * controllerStats.getHighGraphics. setHigh turns on the sun, environment, score animator, player
 * lights, ballStop and bloom, and sets controller.highGraphics. It does this only if the
 * controllerController on this object also allows it through getPrivateGraphics, and otherwise it
 * falls back to setLow, which turns those items off and activates sunLow.
 */
using UnityEngine;

public class ControllerGraphics : MonoBehaviour 
{
	public GameObject Sun;
	public GameObject sunLow;
	public GameObject environmentGO;
	public Animator scoreUI;
	public Animator speedSpinnerUI;
	private bool graphicsUpdated;

	void Update()
	{
		// graphicsUpdated makes this run a single time, so any later change has to call setHigh or
		// setLow directly.
		if(graphicsUpdated == false)
		{
			if(controller.controllercontroller.GetComponent<controllerStats>().getHighGraphics() == true)
			{
				setHigh();
			}
			else
			{
				setLow();
			}

			graphicsUpdated = true;
		}
	}
	
	public void setHigh()
	{
		if(GetComponent<controllerController>().getPrivateGraphics() == true)
		{
			scoreUI.enabled = true;
			controller.highGraphics = true;
			Sun.SetActive(true);
			sunLow.SetActive(false);
			environmentGO.SetActive(true);
			speedSpinnerUI.SetBool("lowGraphics",false);
			
			// The player's children are found by name, so renaming them makes Find return null
			// here.
			controller.player.gameObject.transform.Find("Point light").GetComponent<Light>().enabled = true;
			controller.player.gameObject.transform.Find("Point light jump").GetComponent<Light>().enabled = true;
			controller.player.gameObject.transform.Find("ballStop").gameObject.SetActive(true);
			controller.camera.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = true;


		}
		else
		{
			setLow();
		}
	}
	
	public void setLow()
	{
		speedSpinnerUI.SetBool("lowGraphics",true);
		
		scoreUI.enabled = false;
		controller.highGraphics = false;
		Sun.SetActive(false);
		sunLow.SetActive(true);
		environmentGO.SetActive(false);
		
		controller.player.gameObject.transform.Find("Point light").GetComponent<Light>().enabled = false;
		controller.player.gameObject.transform.Find("Point light jump").GetComponent<Light>().enabled = false;
		controller.player.gameObject.transform.Find("ballStop").gameObject.SetActive(false);
		controller.camera.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = false;
		
		Debug.Log("Low graphics mode");
	}
}
