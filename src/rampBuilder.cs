/*
 * Builds an endless track from pooled ramps. A coroutine runs every constructionTime seconds: it
 * asks RampRater for an obstacle type, takes the first inactive ramp in the pool, and hands both
 * to deployRamp. deployRamp places the ramp along x, activates the obstacle chosen by the type,
 * and records the ramp in activeObj. Update deactivates recorded ramps that fall more than
 * backLimit behind the camera, which leaves them inactive for the coroutine to pick again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rampBuilder : MonoBehaviour {

	public float backLimit;
	public float frontLimit;
	public GameObject rampPool;
	rampPool rp;
	public bool generateRamp;
	/// <summary>
	/// Counts deployments and sets placement: with offset 10, rampIndex 7 puts the ramp at this x
	/// plus 70.
	/// </summary>
	public int rampIndex;
	int rampType;
	int randomType;
	public Transform cameraRef;
	public List<GameObject> activeObj;
	public float offset;
	public bool noObs;
	bool init = false;

	public GameObject constructionEffect;
	public bool soundOff = false;

	public float constructionTime = 0.1f;

	// Use this for initialization
	void OnEnable(){
		// Start does this setup the first time; later enables must restart the coroutine because
		// disabling stopped it.
		if (init) {
						rp = rampPool.GetComponent<rampPool> ();
						rampType = rp.ramp.GetComponent<rampList> ().rampType;
						StartCoroutine ("construct");
				}
		}

	void Start () {
		init = true;
		rp = rampPool.GetComponent<rampPool>();
		rampType = rp.ramp.GetComponent<rampList>().rampType;
		StartCoroutine("construct");
		}

		// Update is called once per frame
		void Update () {

		removeRamp();


		}

		IEnumerator construct () {
				while (true) {

					randomType = RampRater.useType();
					// With noObs set, every ramp gets type 0, the closed variant with no obstacle.
					if(noObs){
						randomType = 0;
						}
					
					// If every pooled ramp is active, this round places nothing and waits for the
					// next tick.
					foreach(GameObject go in rp.ramps){
						if(!go.activeSelf){
							rampIndex++;
							deployRamp(go, randomType);
							break;
							}
						}


					yield return new WaitForSeconds(constructionTime);
					}

				}

		
		void deployRamp(GameObject useRamp, int randomType){
			 
			GameObject cType = null;
			// A reused ramp is added again on each deployment, so the list can hold the same
			// object more than once.
			activeObj.Add(useRamp);
			useRamp.SetActive(true);
			Vector3 spawnPoint = new Vector3(this.transform.position.x + (rampIndex * offset), this.transform.position.y, this.transform.position.z); 
			// If rampIndex starts at 0 with a pool size of 20, deployments 1 through 19 spawn the
			// construction effect and later ones do not.
			if(rampIndex < rp.size){
				GameObject newEffect = Instantiate(constructionEffect,spawnPoint,constructionEffect.transform.rotation);
				if(soundOff) {newEffect.GetComponent<AudioSource>().enabled = false;}
				}

			useRamp.transform.position = spawnPoint;

			int rand;

			// Types 1, 2 and 5 pick a random variant from an array, and types 0 to 13 each pick a
			// child of rampList. Any other value leaves cType null, so the SetActive call below
			// throws.
			switch (randomType) {

					case 2: rand = Random.Range(0, useRamp.GetComponent<rampList>().hole.Length);
							cType = useRamp.GetComponent<rampList>().hole[rand];
						    break;
					case 1: rand = Random.Range(0, useRamp.GetComponent<rampList>().mine.Length);
							cType = useRamp.GetComponent<rampList>().mine[rand];
						    break;
					case 0: cType = useRamp.GetComponent<rampList>().closed;
						    break;
					case 3: cType = useRamp.GetComponent<rampList>().canon;
							break;	
					case 4: cType = useRamp.GetComponent<rampList>().firewall;
							break;
					case 5: rand = Random.Range(0, useRamp.GetComponent<rampList>().sink.Length);
							cType = useRamp.GetComponent<rampList>().sink[rand];
							break;
					case 6: cType = useRamp.GetComponent<rampList>().glauncher;
						    break;
					case 7: cType = useRamp.GetComponent<rampList>().wind;
						    break;
					case 8: cType = useRamp.GetComponent<rampList>().pusher;
							break;
					case 9: cType = useRamp.GetComponent<rampList>().teleport;
							break;
					case 10: cType = useRamp.GetComponent<rampList>().elevator;
							break;
					case 11: cType = useRamp.GetComponent<rampList>().openFense;
							break;
					case 12: cType = useRamp.GetComponent<rampList>().spike;
							break;
					case 13: cType = useRamp.GetComponent<rampList>().twirler;
							break;


			}
			cType.SetActive(true);
			}

		void removeRamp(){
			foreach(GameObject go in activeObj){
				// With the camera at x 100 and backLimit 30, tracked ramps below x 70 are closed
				// and deactivated.
				if(go.transform.position.x < cameraRef.transform.position.x - backLimit){
					go.GetComponent<rampList>().closeAll();
					go.SetActive(false);
				}
			}
		}
	}
