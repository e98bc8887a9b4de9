/*
 * Runs a chase across four rings. ringUp gives one ring the on material and the other three the
 * off material, moves to the next ring every 0.2 s and wraps after ring4. It runs only if
 * controller.highGraphics is true at Start or at a later enable. init keeps OnEnable from starting
 * a second copy on the first enable.
 */
using UnityEngine;
using System.Collections;

public class CanonRing : MonoBehaviour 
{

	public GameObject ring1;
	public GameObject ring2;
	public GameObject ring3;
	public GameObject ring4;
	public Material off;
	public Material on;
	private bool init;

	void OnEnable()
	{
			
		// Each later enable starts a fresh ringUp, whose count begins at 0 with ring1.
		if(init == true && controller.highGraphics == true)
		{
			StartCoroutine("ringUp");
		}

		
	}

	void Start()
	{
		init = true;

		if(controller.highGraphics == true)
		{
			StartCoroutine("ringUp");
		}
	}

	IEnumerator ringUp()
	{
		int count = 0;
		while(true)
		{

			// count cycles through 0 to 3, so a full chase takes 0.8 seconds.
			if(count == 4)
			{
				count = 0;
			}
			
			if(count == 0)
			{
				ring1.GetComponent<MeshRenderer>().material = on;
				ring2.GetComponent<MeshRenderer>().material = off;
				ring3.GetComponent<MeshRenderer>().material = off;
				ring4.GetComponent<MeshRenderer>().material = off;
			}
			
			if(count == 1)
			{
				ring1.GetComponent<MeshRenderer>().material = off;
				ring2.GetComponent<MeshRenderer>().material = on;
				ring3.GetComponent<MeshRenderer>().material = off;
				ring4.GetComponent<MeshRenderer>().material = off;
			}
			
			if(count == 2)
			{
				ring1.GetComponent<MeshRenderer>().material = off;
				ring2.GetComponent<MeshRenderer>().material = off;
				ring3.GetComponent<MeshRenderer>().material = on;
				ring4.GetComponent<MeshRenderer>().material = off;
			}
			
			if(count == 3)
			{
				ring1.GetComponent<MeshRenderer>().material = off;
				ring2.GetComponent<MeshRenderer>().material = off;
				ring3.GetComponent<MeshRenderer>().material = off;
				ring4.GetComponent<MeshRenderer>().material = on;
			}
			
			count++;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
