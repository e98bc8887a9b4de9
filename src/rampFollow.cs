using UnityEngine;

/// <summary>
/// Spawns size copies of duplicate as children, then keeps this object at followThis x minus
/// offset.
/// </summary>
public class rampFollow : MonoBehaviour {

	public GameObject followThis;
	public GameObject duplicate;
	public int size;
	public float offset;

	// Use this for initialization
	void Start () {
		Vector3 spawnPoint = new Vector3(0, 0, 0);
		for (int i=0; i<size; i++) {

			GameObject obj = Instantiate(duplicate);
			obj.transform.localPosition = spawnPoint;
			obj.transform.parent = this.gameObject.transform;
			// Copy i sits at 5*i.
			spawnPoint = new Vector3(5*(i+1), 0, 0);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		Vector3 pos = new Vector3(followThis.transform.position.x - offset, 0, 0);
		this.gameObject.transform.localPosition = pos;
	}
}
