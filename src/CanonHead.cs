/*
 * A turret head that faces the player and arms its laser. While the player is within distance, it
 * turns toward them each frame. In the band from distance-3 to distance, waitFire activates the
 * laser after two seconds. Outside that band, idling picks a random pose every two seconds and
 * Update eases toward it. Each enable after the first moves topParent to a random local y between
 * -4.5 and 4.5.
 */
using UnityEngine;
using System.Collections;

public class CanonHead : MonoBehaviour 
{


	public float distance = 10;
	private bool idle;
	private bool cour;
	public Transform target;
	public GameObject laser;
	private Quaternion rotateHere;
	public GameObject topParent;
	private bool init;

	void OnEnable()
	{
		if(init == true)
		{
			topParent.transform.localPosition = new Vector3(topParent.transform.localPosition.x,Random.Range(-4.5f,4.5f),topParent.transform.localPosition.z);
		}
	}

	void Start()
	{
		if(init == false)
		{
			init = true;
			topParent.transform.localPosition = new Vector3(topParent.transform.localPosition.x,Random.Range(-4.5f,4.5f),topParent.transform.localPosition.z);
		}
		
	}
	

	void Update() 
	{
		if(controller.player)
		{
			target = controller.player.transform;
		}


		if(idle == true)
		{
			transform.localRotation = Quaternion.Lerp(transform.localRotation,rotateHere,Time.deltaTime * 2f);
		}

		if(controller.playerDistance(gameObject) < distance && controller.player) // rotating to look at player if player is close enough
		{
			transform.rotation = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);

			// Rebuilds the local rotation from the world yaw alone, with the yaw plus 90 on x and
			// fixed 270s on the other axes.
			transform.localRotation = Quaternion.Euler(transform.rotation.eulerAngles.y + 90, 270,270);

		}

		if(targetInRange() == true )//setting stuff when the player is in range
		{


			if(laser.activeSelf == false)
			{
				// A new waitFire starts each frame until the laser is active, so the earliest one
				// activates it about two seconds after the player enters the band.
				StartCoroutine("waitFire");
			}
		}
		else
		{

			// The idle check keeps a second idling coroutine from starting while one is already
			// running.
			if(idle == false) // setting stuff if player is outside range
			{
				StartCoroutine("idling");
			}
			idle = true;
		}

	}

	IEnumerator idling()
	{
		while(true)
		{

			rotateHere = Quaternion.Euler(Random.Range(-180,180),270,270); //randomly rotate on Y axis
			if(targetInRange() == true)
			{
				idle = false;
				StopCoroutine("idling");
			}

			yield return new WaitForSeconds(2);
		}
	}

	IEnumerator  waitFire()
	{
		while(true)
		{
			
			yield return new WaitForSeconds(2);
			laser.SetActive(true);
			StopCoroutine("waitFire");
		}
	}



	bool targetInRange()
	{
		float dis = controller.playerDistance(gameObject);
		
		// With the default distance of 10, the band runs from 7 to 10.
		if(controller.isBetween(dis,distance - 3,distance))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
