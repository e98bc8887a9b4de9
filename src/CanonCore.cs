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
		
		// offset only grows, so this reset never fires and the offset keeps increasing.
		if(offset <= -2)
		{
			offset = 0;
		}
		
		canonMaterial.SetFloat("Emission",5);
	}
}
