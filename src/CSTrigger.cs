/*
 * Deploys the CS object. triggerCS sets isTrigger, and the next Update enables the Animator,
 * activates CS, plays AudioSource 1 and fades the engine toward volume 0.05. Setting isTriggerOff
 * runs stop, a countdown that sets flyOut at once, fades the engine and plays AudioSource 2 five
 * seconds later, and deactivates CS three seconds after that. While CS is active, Update reacts to
 * its Animator bools doorClose, doorOpenNow and flyOut.
 */
using UnityEngine;
using System.Collections;

public class CSTrigger : MonoBehaviour 
{
	public  bool isTrigger;
	public bool isTriggerOff;
	AudioSource engine;
	public AudioSource lid;
	public GameObject CS;
	public GameObject grid;
	private bool gridStarted;
	private float vol;



	void Start()
	{
		// Index 0 is the engine, and indexes 1 and 2 are played later, so this object needs at
		// least three AudioSources.
		engine = GetComponents<AudioSource>()[0];
		CS.SetActive(false);
		GetComponent<Animator>().enabled = false;

	}

	void Update()
	{
		if(isTrigger == true) //triggering 
		{
			//set gameobject active
			GetComponent<Animator>().enabled = true;
			CS.SetActive(true);

			isTrigger = false;
			// Stopping the fade-out keeps two fades from fighting over vol.
			StopCoroutine("stopEngine");
			StartCoroutine("startEngine");

			GetComponents<AudioSource>()[1].Play(); // locust activation

		}

		if(isTriggerOff == true) // stop triggering
		{
			StartCoroutine("stop");
			isTriggerOff = false;
		}


		if(CS.activeSelf == true) // while it is active
		{
			if(CS.GetComponent<Animator>().GetBool("doorClose") == true) // if the canons are getting inside
			{
				lid.Play();
				CS.GetComponent<Animator>().SetBool("doorClose", false);
			}

			if(CS.GetComponent<Animator>().GetBool("doorOpenNow") == true && gridStarted == false) // deployed
			{
				gridStarted = true;
				if(controller.highGraphics == true)
				{
					grid.SetActive(true);
					grid.GetComponent<AudioSource>().Play();
					StartCoroutine("delayGrid");
				}
			}

			if(CS.GetComponent<Animator>().GetBool("flyOut") == true) // leaving
			{
				StopCoroutine("delayGrid");
				grid.SetActive(false);
				// Reset so the next deployment can start the grid again.
				gridStarted = false;

			}
				
		}


	}

	IEnumerator delayGrid()
	{
		while(true)
		{
			// Replays the grid animation and sound every 10 seconds until flyOut stops this.
			yield return new WaitForSeconds(10f);
			grid.GetComponent<Animator>().Rebind();
			grid.GetComponent<AudioSource>().Play();
		}
	}

	IEnumerator stop()
	{
		int time = 8;

		while(true)
		{
			// If flyOut is found cleared, the countdown restarts at 8 and sets flyOut again.
			if(CS.GetComponent<Animator>().GetBool("flyOut") == false)
			{
				time = 8;
			}

			if(time == 8) //exit
			{
				CS.GetComponent<Animator>().SetBool("flyOut",true);

			}

			if(time == 3)//engine slowing down
			{
				StopCoroutine("startEngine");
				StartCoroutine("stopEngine");
				GetComponents<AudioSource>()[2].Play();
				Debug.Log("fly exit play");
			}

			if(time == 0) // stoping sets inactive
			{
				GetComponent<Animator>().enabled = false;
				CS.SetActive(false);
				StopCoroutine("stop");
			
			}

			time -= 1;
			yield return new WaitForSeconds(1f);
		}
	}

	public void  triggerCS()
	{
		isTrigger = true;
	}


	IEnumerator startEngine()
	{
		while(true)
		{
			// Each 0.1 s step moves vol a deltaTime fraction of the way toward 0.05.
			vol= Mathf.Lerp(vol,0.05f,Time.deltaTime);
			engine.volume = vol;
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator stopEngine()
	{
		while(true)
		{

			vol = Mathf.Lerp(vol,0f,3f*Time.deltaTime);
			engine.volume = vol;

			yield return new WaitForSeconds(0.1f);
		}
	}


}
