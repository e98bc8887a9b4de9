/*
 * Every 0.1 s, controller.randomBool switches each thruster on or off on its own, so the thrusters
 * flicker at random. init stops OnEnable from starting a second loop before Start has run.
 */
using UnityEngine;
using System.Collections;

public class droneThrusters : MonoBehaviour {
	public GameObject[] thrusters;
	bool init;
	void OnEnable(){
		if(init){
			StartCoroutine("fireRandom");
		}
	}
	void Start () {
		StartCoroutine("fireRandom");
		init=true;
	}

	IEnumerator fireRandom(){
		while(true){
			for(int i =0;i<thrusters.Length;i++){
				if(controller.randomBool()){
					thrusters[i].SetActive(true);
				}	
				else{
					thrusters[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
