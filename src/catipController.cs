using UnityEngine;

/// <summary>
/// Scrolls the texture of material slot 3 leftward at two units per second.
/// </summary>
public class catipController : MonoBehaviour {
	public GameObject materialRef;
	Material strip;
	float offset;
	// Use this for initialization
	void Start () {
		// Caches one instance material, so only this renderer's strip scrolls.
		strip = materialRef.GetComponent<MeshRenderer> ().materials[3];
	}
	
	// Update is called once per frame
	void Update () {
		offset = offset - (Time.deltaTime * 2);
		strip.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
		// Wrapping at -1 keeps the offset small.
		if (offset <= -1) {
			offset = 0;
		}
	}
	void OnCollisionEnter(Collision c) {
		if (c.gameObject.tag == "Player") {
		}

	}
}
