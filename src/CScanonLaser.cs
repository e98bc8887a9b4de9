/*
 * Draws a LineRenderer from the player to the target of the CSCanonLookat on this object, and
 * hides the line while there is no target.
 */
using UnityEngine;

public class CScanonLaser : MonoBehaviour 
{
	public GameObject endLine;
	public Color colorS;
	public Color colorE;
	public Material material;
	
	
	private LineRenderer laser;
	
	void Update() 
	{

		if(GetComponent<CSCanonLookat>().target)
		{
			laser = gameObject.GetComponent<LineRenderer>();
			laser.enabled = true;
			laser.material = material;
			laser.SetColors(colorS, colorE);
			laser.SetWidth(0.05f,0.1f);
			
			// The line starts at controller.player, not at this object.
			laser.SetPosition(0, controller.player.transform.position);
			laser.SetPosition(1, GetComponent<CSCanonLookat>().target.transform.position);
			
		}
		else
		{
			GetComponent<LineRenderer>().enabled = false;
		}
	}
}
