/*
 * Pools size inactive copies of ammo at start, then fires one every five seconds while fireNow is
 * set and the target is active. Update starts fireRate only while cour is false. fireRate sets
 * cour, and when fireNow drops or the target is gone it clears cour and stops every coroutine on
 * this component. fire reuses the first inactive shell and hands it target and speed. When every
 * shell is active, no shot is fired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSCanonFiring : MonoBehaviour 
{

	public GameObject target;
	public bool fireNow;
	private bool cour;
	public float speed;
	public List<GameObject> ammos;
	public GameObject ammo;
	public int size;
	private	GameObject obj;

	void Start()
	{
		for(int x = 0; x < size; x++)
		{
			obj = Instantiate(ammo);
			obj.transform.position = gameObject.transform.position;
			obj.SetActive(false);

			ammos.Add(obj);
		}
	}

	void Update()
	{
		// fire is cleared whenever the Animator is outside the capCanon state.
		if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("capCanon") == false)
		{
			GetComponent<Animator>().SetBool("fire",false);
		}

		if(fireNow == true)
		{
			if(cour == false)
			{
				StartCoroutine("fireRate");
			}
		}

	
	}


	void fire()
	{
		foreach(GameObject e in ammos)
		{
			if(e.activeSelf == false)
			{
				e.SetActive(true);
				e.transform.position = gameObject.transform.position;
				e.GetComponent<canonShellLarge>().target = target;
				e.GetComponent<canonShellLarge>().speed = speed;
				break;
			}
		}
	}

	IEnumerator fireRate()
	{
		cour = true;

		while(true)
		{

			if(fireNow == false)
			{
				cour = false;
				StopAllCoroutines();
				yield return new WaitForSeconds(1f);
			}

			if(!target)
			{ 
				cour = false;
				StopAllCoroutines();
				yield return new WaitForSeconds(1f);
			}
			else
			{
				if(target.activeSelf == true)
				{
					GetComponent<Animator>().SetBool("fire",true);
					fire();
				}
			}

			// The first shot happens on the first pass with no wait, and each later shot comes
			// five seconds after the one before.
			yield return new WaitForSeconds(5f);
		}
	}
}
