/*
 * Drives the level's ambience through shared assets and controller statics. Start resets the floor
 * colour, builds 11 ramp colours, turns rain and snow off, and starts the weather and night loops.
 * Every colorChangeRate seconds, Update starts a fade of the floor material to a random ramp
 * colour. rainSnow picks the weather and sets marble friction, and detectNight sets
 * controller.isNight from the sun's pitch. OnApplicationQuit puts back the floor colour that Start
 * set.
 */
using UnityEngine;
using System.Collections;

public class environment : MonoBehaviour {
	public bool enableColorChange;
	public GameObject rain;
	public GameObject snow;
	public Transform sun;
	public PhysicMaterial marble;
	public Material floor;
	float floorColor;
	float mat = 0.1f;
	float wet=0.01f;
	float white = 0.2f;
	public bool colorChange;
	float colorChangeRate=10;
	Color[] rampColors;
	float currentColorTime;

	void Start(){
		// The first colour change comes at 10 s of game time, or colorChangeRate seconds after
		// Start if the scene loads after 5 s.
		currentColorTime=10;
		floor.color = controller.HexColor("191919FF");
		rampColors = new Color[11];
		rampColors[0] = controller.HexColor("001C30FF");
		rampColors[1] = controller.HexColor("002225FF");
		rampColors[2] = controller.HexColor("001C09FF");
		rampColors[3] = controller.HexColor("1C1B00FF");
		rampColors[4] = controller.HexColor("210C00FF");
		rampColors[5] = controller.HexColor("270000FF");
		rampColors[6] = controller.HexColor("1A001DFF");
		rampColors[7] = controller.HexColor("001523FF");
		rampColors[8] = controller.HexColor("1C1000FF");
		rampColors[9] = controller.HexColor("1E0021FF");
		rampColors[10] = controller.HexColor("1D0000FF");
		rain.GetComponent<rainSnow>().enable=false;
		snow.GetComponent<rainSnow>().enable=false;
		StartCoroutine("rainSnow");
		// Friction only starts at 1 when a player exists; rainSnow sets it again right away.
		if(controller.player){
			marble.dynamicFriction = 1;
		}
		StartCoroutine("detectNight");
		if(Time.time>5){
			currentColorTime=colorChangeRate+Time.time;
		}
	}
	void Update(){
		if(Time.time>currentColorTime && enableColorChange){
			currentColorTime=colorChangeRate+Time.time;
			// The integer Range excludes its upper bound, so any of the 11 colours can be picked.
			StartCoroutine("changeColor",rampColors[Random.Range(0,rampColors.Length)]);
			colorChange=false;
		}
	}
	/// <summary>
	/// accu grows by 0.02 every 0.1 s, so the lerp reaches colorTo after about 50 steps (about 5
	/// s). Lerp clamps at 1, so the colour then equals colorTo and the fade stops.
	/// </summary>
	IEnumerator changeColor(Color colorTo){
		
		float accu=0;
		float increments = 0.02f;
		Color baseColor = floor.color;
		while(true){
			floor.color = Color.Lerp(baseColor, colorTo,accu);
			accu+=increments;
			if(floor.color==colorTo){
				StopCoroutine("changeColor");
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	void OnApplicationQuit(){
		floor.color = controller.HexColor("191919FF");
	}
	IEnumerator detectNight(){
		while(true){
			// eulerAngles.x is always between 0 and 360, so in practice 0–20 and 300–360 count as
			// night.
			if(controller.isBetween(sun.rotation.eulerAngles.x,-5,20) || controller.isBetween(sun.rotation.eulerAngles.x,300,400)){
				controller.isNight=true;
			}
			else{
				controller.isNight=false;
			}
			yield return new WaitForSeconds(2);
		}
	}
	IEnumerator rainSnow(){
		float delayer = 5;
		while(true){
			int selection = 0;
			// This runs only while both weather types are off. In that case snow is picked with a
			// 50% chance, rain with 25%, and clear with 25%. If either was on, the next pick is
			// always clear for 20 s, so each weather spell lasts 10 s and is followed by a clear
			// spell.
			if(Random.value<0.5f && !rain.GetComponent<rainSnow>().enable && !snow.GetComponent<rainSnow>().enable){
				selection=1;
			}
			else if(Random.value<0.5f && !rain.GetComponent<rainSnow>().enable && !snow.GetComponent<rainSnow>().enable){
				selection=2;
			}
			else{
				selection=0;
			}
			switch(selection){
				case 1:
					rain.GetComponent<rainSnow>().enable=false;
					snow.GetComponent<rainSnow>().enable=true;
					marble.dynamicFriction = 0.5f;
					delayer=10;
					break;
				case 2:
					rain.GetComponent<rainSnow>().enable=true;
					snow.GetComponent<rainSnow>().enable=false;
					marble.dynamicFriction = 0.8f;
					delayer=10;
					break;
				default:
					rain.GetComponent<rainSnow>().enable=false;
					snow.GetComponent<rainSnow>().enable=false;
					marble.dynamicFriction = 1f;
					delayer=20;
					break;
			}
			yield return new WaitForSeconds(delayer);
		}
	}
}
