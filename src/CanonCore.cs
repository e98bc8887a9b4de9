using UnityEngine;

public class CanonCore : MonoBehaviour 
{
	public Material canonMaterial;
	private float offset;

	// Update is called once per frame
	void  Update ()
	{
		offset += Time.deltaTime * 0.5f;
		canonMaterial.SetTextureOffset("_MainTex",new Vector2(offset,0));
		
		// offset only grows, so it wraps back to 0 at 2.
		if(offset >= 2)
		{
			offset = 0;
		}
		
		canonMaterial.SetFloat("Emission",5);
	}
}
