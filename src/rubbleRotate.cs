using UnityEngine;

public class rubbleRotate : MonoBehaviour {


	void Start () {
		// Random spin around the vertical axis after laying the piece flat.
		transform.rotation = Quaternion.Euler(90, 0, Random.Range(-360,360)); // random start angle
		// Up to 0.1 above or below so rubble pieces do not sit level.
		transform.position = new Vector3(transform.position.x,transform.position.y + Random.Range(-0.1f,0.1f),transform.position.z); // random y offset for rubbles
	}
}
