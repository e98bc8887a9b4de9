using UnityEngine;

/// <summary>
/// marble animation when loading
/// </summary>

public class rotateAround : MonoBehaviour {

	public GameObject referenceObject;

	// Update is called once per frame
	void Update () {
		// Spins 30 degrees per second around y regardless of frame rate.
		transform.Rotate(0, Time.deltaTime * 30, 0);
	}
}
