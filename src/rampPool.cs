using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Builds a fixed set of inactive ramp copies under this object at load time for later reuse.
/// </summary>
public class rampPool : MonoBehaviour
{
	public GameObject ramp;
	public int size;
	public List<GameObject> ramps;
	private GameObject obj;

	// Use this for initialization
	void Awake ()
	{
		// instantiate new ramps and set parent
		for (int i = 0; i < size; i++) {
			obj = Instantiate (ramp);
			obj.transform.parent = gameObject.transform;
			obj.SetActive (false);
			ramps.Add (obj);
			// Publishes this pool through the shared controller; set inside the loop, so with size
			// 0 it is never set.
			controller.rampPool = this.gameObject;
		}
	}
}
