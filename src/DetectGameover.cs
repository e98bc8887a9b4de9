/*
 * Start launches check, which loops forever, waiting two seconds on each pass and doing nothing
 * else.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DetectGameover : MonoBehaviour 
{
	public GameObject player;
	public GameObject ramp;
	public float deathHeight = 1f;

	void Start()
	{
		StartCoroutine("check");
	}

	IEnumerator check()
	{
		while(true)
		{
			yield return new WaitForSeconds(2f);
		}
	}
}
