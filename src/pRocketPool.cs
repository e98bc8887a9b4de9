/*
 * In Awake it creates size inactive rockets and size inactive explosion objects and adds them to
 * the two public lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class pRocketPool : MonoBehaviour {

	public GameObject procket;
	public GameObject exploder;
	public int size;
	public List<GameObject> rockets;
	public List<GameObject> explodes;

	GameObject obj;

	// Use this for initialization
	void Awake () {
		for(int i = 0; i < size; i++){
			obj = Instantiate(procket);
			obj.SetActive(false);
			rockets.Add(obj);
			}

		for(int i = 0; i < size; i++){
			obj = Instantiate(exploder);
			obj.SetActive(false);
			explodes.Add(obj);
			}
		}
	
	}
