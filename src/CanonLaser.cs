/*
 * Each frame draws a LineRenderer from this object to endLine with the set colours and widths.
 * While decrease is set, both widths ease toward zero.
 */
using UnityEngine;

public class CanonLaser : MonoBehaviour
{
	
	public GameObject endLine;
	public bool decrease;
	public Color colorS;
	public Color colorE;
	public Material material;
	public float startW;
	public float EndW;

	
	
	private LineRenderer laser;
	
	void Update() 
	{
		laser = gameObject.GetComponent<LineRenderer>();
		laser.material = material;
		laser.SetColors(colorS, colorE);
		laser.SetWidth(startW, EndW);
		
		laser.SetPosition(0, transform.position);
		laser.SetPosition(1, endLine.transform.position);


		if(decrease == true)
		{
			// Each frame removes a 3·deltaTime share of the width, about 5% at 60 fps, so the
			// width shrinks toward zero but doesn't reach it.
			startW = Mathf.Lerp(startW,0,Time.deltaTime * 3f);
			EndW = Mathf.Lerp(EndW,0,Time.deltaTime * 3f);
		}
	}
}
