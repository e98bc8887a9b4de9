using UnityEngine;

/// <summary>
/// Scrolls the eye texture horizontally at one unit per second.
/// </summary>
public class botEyes : MonoBehaviour {
	public Material eyeMaterial;
	float offset;
	// Update is called once per frame
	void Update () {
		offset = offset + (Time.deltaTime * 1);
		eyeMaterial.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
		if (offset >= 2) {
			offset = 0;
		}
	}
}
