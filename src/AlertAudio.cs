/*
 * Plays the first AudioSource on the source object while the shared controller.mine flag is set,
 * checking it every 0.1 seconds in Mines, and stops that sound once the flag clears.
 */
using UnityEngine;
using System.Collections;

public class AlertAudio : MonoBehaviour 
{

	public AudioSource source;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Mines");

	}
	
	// Update is called once per frame
	void Update () 
	{

		if( controller.mine == true )
		{
			StartCoroutine("keepAlert");
		}

	}

	IEnumerator Mines() 
	{
		while(true)
		{
			if(controller.mine == true && source.GetComponents<AudioSource>()[0].isPlaying == false)
			{
				source.GetComponents<AudioSource>()[0].Play();
			}
			else if(controller.mine == false)
			{
				source.GetComponents<AudioSource>()[0].Stop();
			}

			yield return new WaitForSeconds(0.1f);

		}
	}

	/// <summary>
	/// Update starts another keepAlert every frame while mine is true, and the first one to finish
	/// clears mine about one second after it was set.
	/// </summary>
	IEnumerator keepAlert() 
	{

		controller.mine = true;
		yield return new WaitForSeconds(1f);
		controller.mine = false;
		StopCoroutine("keepAlert");
	}
}
