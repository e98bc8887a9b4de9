/*
 * Shows and hides the alert UI by polling shared controller flags. minesAlert raises alert when a
 * mine is flagged, and it shows the fill and mine icons only once rectOn is set. rectEnable turns
 * alert into rectOn and a flashing border. virusC copies controller.virus into the Animator every
 * second. Update raises alert while the arms are down, and it lowers alert only when the arms are
 * up and no mine is flagged.
 */
using UnityEngine;
using System.Collections;

public class AlertUI : MonoBehaviour 
{

	public GameObject mines;
	public GameObject edge;
	public GameObject rect;
	public GameObject rectFill;
	public GameObject rectBoarder;
	public GameObject message;
	private Color rectColor;
	public bool alert;
	private bool rectOn;

	void Start()
	{
		StartCoroutine("virusC");
		StartCoroutine("minesAlert");
		StartCoroutine("rectEnable");
		// Read once here. rectEnable overwrites this value on each pass while alert is set.
		rectColor = rectBoarder.GetComponent<UnityEngine.UI.Image>().color;
	}
	IEnumerator minesAlert()
	{
		while(true)
		{
			if(controller.mine == true)
			{
				alert = true;
				// rectOn comes from rectEnable, so the mine graphics appear up to one 0.01 s tick
				// after alert is raised.
				if(rectOn == true)
				{
					rectFill.SetActive(true);
					mines.SetActive(true);
				}

			}
			else
			{
				rectFill.SetActive(false);
				mines.SetActive(false);
			}


			yield return new WaitForSeconds(0.01f);
		}
	}

	IEnumerator rectEnable()
	{
		while(true)
		{

			if(alert == true)
			{
				rectOn = true;
				rect.SetActive(true);

				if(rectBoarder.gameObject.activeSelf == false)
				{
					rectBoarder.SetActive(true);
				}


				// The alpha ping-pongs between 0 and 0.2 over time, which makes the border flash.
				rectColor = new Vector4(255,227,0,Mathf.PingPong(Time.time,0.2f));

				rectBoarder.GetComponent<UnityEngine.UI.Image>().color = rectColor;
			}
			else
			{
				rectOn = false;
				rect.SetActive(false);
				rectBoarder.SetActive(false);
			}

			yield return new WaitForSeconds(0.01f);
		}
	}




	IEnumerator virusC()
	{
		while(true)
		{
			if(controller.virus == true)
			{
				GetComponent<Animator>().SetBool("virus",true);
			}
			else
			{
				GetComponent<Animator>().SetBool("virus",false);
			}

			yield return new WaitForSeconds(1f);
		}
	}

	void Update()
	{
		if (controller.player.GetComponent<damangeFX>().beginDetect == true) 
		{
			if(message.activeSelf == false)
			{
				message.SetActive(true);
			}
		}

		if(controller.armsUp == false)
		{
			alert = true;
			if(rectOn == true)
			{
				edge.SetActive(true);
			}

		}
		else
		{
			edge.SetActive(false);
		}

		// No other code here clears alert, and minesAlert only ever sets it.
		if(controller.armsUp == true)
		{
			if(controller.mine == false)
			{
				alert = false;
			}
		}
	}
}
