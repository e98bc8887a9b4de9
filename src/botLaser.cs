/*
 * Draws a line from this object to endLine. It sets the material, colors and widths once in Start,
 * then refreshes both end points every physics step so the beam follows both objects.
 */
using UnityEngine;

public class botLaser : MonoBehaviour {
	public GameObject endLine;
	public Color colorS;
	public Color colorE;
	public Material material;
	LineRenderer laser;

	// Use this for initialization
	void Start () {
		laser = gameObject.GetComponent<LineRenderer>();
		laser.material = material;
		laser.SetColors(colorS, colorE);
		laser.SetWidth (0.05f, 0.1f);
		laser.SetPosition (0, transform.position);
		laser.SetPosition (1, endLine.transform.position);
	}
	
	void FixedUpdate () {
		laser.SetPosition (0, transform.position);
		laser.SetPosition (1, endLine.transform.position);

	}
}
