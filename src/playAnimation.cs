/*
 * Each frame copies the shared controller.armsUp flag into the Animator. Only one of the
 * "armsDown" and "armsUp" booleans is set true at a time.
 */
using UnityEngine;

public class playAnimation : MonoBehaviour {

	public bool armsDown;

	// Update is called once per frame
	void Update () {
		if(controller.armsUp){
			armsDown = false;
			}
		else{
			armsDown = true;
			}

		if(armsDown){
			gameObject.transform.GetComponent<Animator>().SetBool("armsDown", true);
			gameObject.transform.GetComponent<Animator>().SetBool("armsUp", false);
			    }
	    else{
			gameObject.transform.GetComponent<Animator>().SetBool("armsDown", false);
			gameObject.transform.GetComponent<Animator>().SetBool("armsUp", true);
			    }
		}
	}
