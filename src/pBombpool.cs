using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pre-builds size inactive bombs and, when releaseNow is set, activates one free bomb at this
/// position.
/// </summary>
public class pBombpool : MonoBehaviour {

	public GameObject pbomb;
	public int size;
	public List<GameObject> bombs;
	public bool releaseNow = false;

	GameObject obj;

	// Use this for initialization
	void Start () {
		for(int i = 0; i < size; i++){
			obj = Instantiate(pbomb);
			obj.SetActive(false);
			bombs.Add(obj);
			}
		}
	
	// Update is called once per frame
	void Update () {
		if(releaseNow){
			// A bomb destroyed after exploding is replaced by a fresh inactive one.
			for(int i = 0; i < bombs.Count; i++){
				if(bombs[i] == null){
					bombs[i] = Instantiate(pbomb);
					bombs[i].SetActive(false);
					}
				}
			// Only the first inactive bomb is used; if all are active nothing is released, yet
			// releaseNow is still cleared.
			foreach(GameObject o in bombs){
				if(!o.activeSelf){
					o.SetActive(true);
					o.transform.position = this.transform.position;
					o.GetComponent<timeBomb>().pbombBlink.StartC = true;
					o.GetComponent<timeBomb>().detonate = true;
					break;
					}
				}
			releaseNow = false;
			}
		}
	}
