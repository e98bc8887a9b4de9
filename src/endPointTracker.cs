/*
 * When the parent is within about 3 units of distance from the player (for example 17–23 for
 * distance 20), this object snaps to the player's position and sets targetInDistance. Otherwise it
 * stays where it is and the flag is cleared.
 */
using UnityEngine;

public class endPointTracker : MonoBehaviour {
	public Transform target;
	public float distance;
	public bool targetInDistance;
	void OnEnable(){
		if(controller.player.transform){
			target=controller.player.transform;
		}
	}
	void Start () {
		if(controller.player.transform){
			target=controller.player.transform;
		}
	}
	
	void Update () {
		float parentDistance = (transform.parent.position-target.transform.position).magnitude;
		if(controller.isBetween(parentDistance,distance-3,distance+3)){
			transform.position=target.transform.position;
			targetInDistance=true;
		}
		else{
			targetInDistance=false;
		}
	}
}
