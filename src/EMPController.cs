/*
 * Once per enable, after the Animator passes normalized time 0.25, hides targeting. If the player
 * is within 5 units at that moment, it sets the player's marbleMode mode to 2. Three seconds
 * later, disable deactivates EMPTarget.
 */
using UnityEngine;

public class EMPController : MonoBehaviour {
	public GameObject targeting;

	private bool empFired;
	public GameObject EMPTarget;

	void OnEnable()
	{
		empFired = false;
		
	}

	void Update()
	{

		float normalizedTime = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
		if (normalizedTime >0.25f && empFired == false)
		{
			

			if(controller.playerDistance(gameObject) < 5)
			{
				controller.player.GetComponent<marbleMode>().mode = 2;
				Debug.Log("player is hit");
				targeting.SetActive(false);
				empFired = true;
			}
			else
			{
				targeting.SetActive(false);
				empFired = true;
			}

		}

		if (empFired == true)
		{
			Invoke("disable",3);
		}


	}

	void disable()
	{
		EMPTarget.SetActive(false);
	}

}
