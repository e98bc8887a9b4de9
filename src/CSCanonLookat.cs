/*
 * Searches for the nearest enemy-tagged object every three seconds and passes it to tipCanon.
 * Update turns on firing and the meshes, hides replace and looks at the target only when flyOut is
 * false, the x offset is 10–30, z is -26–15, y is 5–30 and the entire animation has passed
 * normalized time 1.2. Otherwise it stops firing and turns back toward 90° on x. find counts down
 * findChance on each empty search and retires the canon when it falls below 1.
 */
using UnityEngine;
using System.Collections;

public class CSCanonLookat : MonoBehaviour 
{

	public GameObject target;
	public CSTrigger parentCS;
	public Animator entire;
	public GameObject replace;
	public CSCanonFiring tipCanon;
	public int findChance;
	private int findChanceTmp;
	public bool noTarget;
	private bool init;


	void OnEnable()
	{
		// Start sets init, so the first enable leaves setup to Start, and each later enable
		// restores findChance and restarts the search.
		if(init == true)
		{
			findChance = findChanceTmp;
			StartCoroutine("find");
			foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
			{
				m.enabled = false;
			}
		}

	}

	void Start()
	{
		findChanceTmp = findChance;
		init = true;

		StartCoroutine("find");

		foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
		{
			m.enabled = false;
		}
	}



	void Update()
	{
		if(target)
		{
			float xDistance =  (target.transform.position - transform.position).x; // distance in range checking

			if(entire.GetBool("flyOut") == false && controller.isBetween(xDistance,10,30) )
			{
				if(controller.isBetween(target.transform.position.z,-26,15)) //the player passes through the triggerd obb's z-area 
				{
					if(controller.isBetween(target.transform.position.y,5,30)) //the player passes through the triggerd obb's y-area 
					{
						if(entire.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)//the liftoff animation of the CS object is playing
						{
							tipCanon.fireNow = true;
							
							foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
							{
								m.enabled = true;
							}
							
							replace.SetActive(false);
							gameObject.transform.LookAt(target.transform);
							
							return;
						}
					}
				}
			}

			tipCanon.fireNow = false;
			// Turns at most 20 degrees per second toward the resting pose.
			gameObject.transform.localRotation = Quaternion.RotateTowards(transform.localRotation,Quaternion.Euler(90,0,0),Time.deltaTime *20);
		}
	}



		
	IEnumerator find()
	{
		while(true)
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("enemy");
			
			if(targets.Length > 0)
			{
				target = targets[0];
				Debug.Log("target is now " + target.gameObject.name);
			}
			else
			{
				target = null;
			}

			// The first enemy is the starting candidate, and any closer one replaces it.
			foreach(GameObject go in targets)
			{
				if(((transform.position - go.transform.position).magnitude < (transform.position - target.transform.position).magnitude))
				{
						target = go;
				}
			}

			if(target)
			{
				tipCanon.target = target;
				findChance = findChanceTmp;
				noTarget = false;
			}
			else
			{
				// With findChance 3, empty searches take it 3→2→1→0. The third one in a row
				// retires the canon, six seconds after the first.
				findChance -= 1;
			}



			if(findChance < 1)
			{
				foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
				{
					m.enabled = false;
				}

				// Retiring hides the meshes, shows replace and asks parentCS to begin its exit.
				replace.SetActive(true);
				parentCS.isTriggerOff = true;
				StopAllCoroutines();
			}



			yield return new WaitForSeconds(3f);
		}
	}


}
