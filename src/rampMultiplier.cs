/*
 * Builds a strip of ramps, one per frame while generateRamp is on, each placed one offset further
 * along x from this object and parented to it, with lastRamp appended after the final random one.
 */
using UnityEngine;

public class rampMultiplier : MonoBehaviour {

	public GameObject[] ramps;
	public GameObject lastRamp;
	GameObject rampInsta;
	public bool generateRamp;
	public float offset = 5f;
	public int nGenerate = 10;
	int rampIndex;

	/// <summary>
	/// rampIndex starts at 1 so the first ramp sits one offset away from this object rather than on
	/// it.
	/// </summary>
	public rampMultiplier () {
		rampIndex = 1;
	}
	
	void Update () {
		if (generateRamp) {
			int rand = Random.Range(0,ramps.Length);
			Vector3 pos = new Vector3(transform.position.x + rampIndex * offset,transform.position.y,transform.position.z);
			rampInsta = Instantiate(ramps[rand], pos, transform.rotation);
			rampInsta.transform.parent = transform;
			rampIndex++;
			// Example: with nGenerate 10 and offset 5, random ramps land at x+5 to x+50 over ten
			// frames, then lastRamp at x+55 in the same frame as the tenth.
			if ( nGenerate == 1) {
				pos = new Vector3(transform.position.x + rampIndex * offset,transform.position.y,transform.position.z);
				rampInsta = Instantiate(lastRamp, pos, transform.rotation);
				rampInsta.transform.parent = transform;
				rampIndex++;
			}
			// Generation turns off with the pass that placed lastRamp.
			if ( nGenerate > 1)
				nGenerate--;
			else
				generateRamp = false;
		}
	}
}
