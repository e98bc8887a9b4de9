/*
 * After getState reports the score recorded, lists the first five positive scores once, with short
 * dates; the list is never rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreListerGO : MonoBehaviour {
	
	public controllerStats reference;
	public GameObject score;
	public controllerStats getState;
	bool listed;
	
	
	// Update is called once per frame
	void Update () {
		if ( !listed && getState.recorded) {
			for ( int i = 0; i < 5; i++) {
				if ( reference.referenceScore[i] > 0) {
					GameObject scoreTmp = Instantiate(score);
					scoreTmp.GetComponent<scoreXController>().score = reference.referenceScore[i].ToString();
					scoreTmp.GetComponent<scoreXController>().date = reference.referenceDate[i].ToString("MMMM-d");
					scoreTmp.transform.parent = gameObject.transform;
					// Index 0 sits at y −83 and each next index 60 lower, so index 4 is at −323.
					scoreTmp.transform.localPosition = new Vector3(0,-83 - 60 * i,0);
					scoreTmp.transform.localScale = new Vector3(1, 1, 1);
				}
			}
			listed = true;
		}
	}
}
