/*
 * Runs the drone through a timeline that advances once per second. teleportSomewhere may open the
 * drone (Animator "Open"), light it and fire through droneFire from tick 2 to tick 8. At tick 9 it
 * shows the teleport effect, hides the top and bottom, and starts wait. After timeVanish seconds,
 * wait hides the effect and starts appearSomewhere. After another timeVanish seconds,
 * appearSomewhere moves the parent near the target and restarts the timeline. Each stage stops
 * itself by name after starting the next one, so only one stage runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class droneTargetting : MonoBehaviour {
	public Animator parentz;
	public bool disableWeapon;
	public droneFire fireBullets;
	public GameObject firePS;
	public GameObject top;
	public GameObject bottom;
	public int timeVanish;
	public Material ojOn, ojOff,redOn,redOff;
	public Material[] tM,bM;
	public GameObject teleport;
	MeshRenderer topRenderer;
	MeshRenderer bottomRenderer;
	public GameObject target;
	public float randomOffset;
	bool gone;
	void Start(){
		topRenderer = top.GetComponent<MeshRenderer>();
		bottomRenderer = bottom.GetComponent<MeshRenderer>();
		tM = topRenderer.materials;
		bM = bottomRenderer.materials;
		StartCoroutine("teleportSomewhere");
		if(target==null){
			target = controller.player;
		}
	}
	IEnumerator teleportSomewhere(){
		// A drone that will not shoot starts at tick 8, so it vanishes after about 1 s. A shooting
		// drone opens at about 2 s, fires from 3 s to 8 s and vanishes at about 9 s.
		int time=0;
		// Whether the drone shoots is chosen once per cycle.
		bool willShoot=controller.randomBool();
		if(disableWeapon){
			willShoot=false;
		}
		if(!willShoot){
			time=8;
		}
		while(true){
			if (time==2 && willShoot){
				lightOn();
				parentz.SetBool("Open",true);
			}
			if(time==3 && willShoot){
				firePS.SetActive(true);
				fireBullets.fireNow=true;
			}
			if (time==8 && willShoot){
				fireBullets.fireNow=false;
				firePS.SetActive(false);
				lightOff();
				parentz.SetBool("Open",false);
			}
			if (time==9){
				teleport.SetActive(false);
				gone=true;
				vanish();		
				StartCoroutine("wait");
				StopCoroutine("teleportSomewhere");
				
			}
			time++;
			yield return new WaitForSeconds(1);
		}
	}	
	IEnumerator appearSomewhere(){
		while(true){
			yield return new WaitForSeconds(timeVanish);	
			gone=false;
			appear();	
			StopCoroutine("appearSomewhere");
			StartCoroutine("teleportSomewhere");	
		}
	}
	IEnumerator wait(){
		while(true){
			yield return new WaitForSeconds(timeVanish);
			teleport.SetActive(false);
			StartCoroutine("appearSomewhere");		
			StopCoroutine("wait");
		}
	}
	void vanish(){
		teleport.SetActive(true);
		top.SetActive(false);
		bottom.SetActive(false);
	}
	void appear(){
		float randy = Random.Range(-randomOffset,randomOffset);
		// The same random value shifts both x and z; for example, randy = -2 places the parent at
		// (x+13, y+5, z-2) relative to the target.
		transform.parent.position = new Vector3(target.transform.position.x+15+randy,target.transform.position.y+5,target.transform.position.z+randy);
		top.SetActive(true);
		bottom.SetActive(true);
		teleport.SetActive(true);
	}
	void lightOn(){
		// The top renderer needs at least 4 materials and the bottom at least 3; slot 3 on top and
		// slots 1–2 on the bottom are swapped, then the arrays are assigned back.
		tM[3]=ojOn;
		bM[2]=ojOn;
		bM[1]=redOn;
		top.GetComponent<MeshRenderer>().materials=tM;
		bottom.GetComponent<MeshRenderer>().materials=bM;
	}
	void lightOff(){
		tM[3]=ojOff;
		bM[2]=ojOff;
		bM[1]=redOff;
		top.GetComponent<MeshRenderer>().materials=tM;
		bottom.GetComponent<MeshRenderer>().materials=bM;
	}
	
}
