/*
 * Destroys its own game object two seconds after Start.
 */
using UnityEngine;

public class selfDestruct : MonoBehaviour {

	void Start () {
		Destroy(gameObject, 2f);
	}
}
