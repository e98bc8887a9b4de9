using UnityEngine;

/// <summary>
/// Weather particles emit only when enable is set and high graphics are on.
/// </summary>
public class rainSnow : MonoBehaviour {

	public bool enable;

	// Use this for initialization
	void Start () {
		controller.emission(GetComponent<ParticleSystem>(), false);
		}
	
	// Update is called once per frame
	void Update () {
		if(!enable) {controller.emission(GetComponent<ParticleSystem>(), false);}
		else {controller.emission(GetComponent<ParticleSystem>(), true);}

		if(!controller.highGraphics){
			controller.emission(GetComponent<ParticleSystem>(), false);
			}
		}
}
