/*
 * Enables or disables every listed powerup together with this object.
 */
using UnityEngine;

public class powerupGroupController : MonoBehaviour {

	public GameObject[] powerups;

		void OnEnable(){
			foreach(GameObject p in powerups){
				p.SetActive(true);
				}
			}

		void OnDisable(){
			foreach(GameObject p in powerups){
				p.SetActive(false);
				}
			}
	}
