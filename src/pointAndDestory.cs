/*
 * Each frame casts five downward rays from points 100 units behind this object on x, spread across
 * z at 0, ±15 and ±25.
 */
using UnityEngine;

public class pointAndDestory : MonoBehaviour {


	
	// Update is called once per frame
	void Update () {
		
		Vector3 positionCheck = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z);
		rayRemove(positionCheck);
		positionCheck = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z - 15.0f);
		rayRemove(positionCheck);
		positionCheck = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z + 15.0f);
		rayRemove(positionCheck);

		positionCheck = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z - 25.0f);
		rayRemove(positionCheck);
		positionCheck = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z + 25.0f);
		rayRemove(positionCheck);
		
		}

	/// <summary>
	/// A ray that hits an object tagged "platform" within 1000 units closes all of the parent's
	/// contents through rampList and then deactivates that parent.
	/// </summary>
	void rayRemove(Vector3 positionCheck){
		// The ray is drawn only for visual checking in the editor.
		Debug.DrawRay(positionCheck, Vector3.down * 1000, Color.green);
		RaycastHit hit;
		
		if(Physics.Raycast(positionCheck, Vector3.down, out hit, 1000)){
			if(hit.collider.gameObject.tag == "platform"){
			
				// Precondition: a platform collider must have a parent that carries rampList.
				hit.collider.transform.parent.gameObject.GetComponent<rampList>().closeAll();
				hit.collider.transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}
