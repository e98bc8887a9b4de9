/*
 * Shows an electric fence between two arms when the static controller.fenseUp flag is set and the
 * arms are not down. Raising swaps both arms to the green-on materials and enables the fence two
 * seconds later; clearing the flag swaps back to green-off and hides the fence every frame.
 */
using UnityEngine;

public class armFense : MonoBehaviour {

    playAnimation checkArms;
    public GameObject fense, arm1, arm2;

    public Material greenOn;
    public Material greenOff;

    Material[] off;
    Material[] on;

    /// <summary>
    /// Local latch so the raise branch runs once per rise of controller.fenseUp.
    /// </summary>
    bool fenseUp;


	void Start () {

        Material[] temp = arm1.GetComponent<MeshRenderer>().materials;

        off = new Material[2];
        on = new Material[2];
        temp[0].color = controller.HexColor("191919FF");
        off[0] = temp[0]; //in temp
        off[1] = greenOff;

        on[0] = temp[0];
        on[1] = greenOn;

        fense.SetActive(false);
        checkArms = gameObject.GetComponent<playAnimation>();

    }
	
	
	void Update () {

        if (!checkArms.armsDown && controller.fenseUp && !fenseUp)
        {
            //update mat
            arm1.GetComponent<MeshRenderer>().materials = on;
            arm2.GetComponent<MeshRenderer>().materials = on;
            Invoke("enable", 2);
            fenseUp = true;
        }
        if (!controller.fenseUp)
        {
            disble();
            fenseUp = false;
        }
    }

    void enable()
    {
        fense.SetActive(true);
    }
    void disble()
    {
         //update mat
        arm1.GetComponent<MeshRenderer>().materials = off;
        arm2.GetComponent<MeshRenderer>().materials = off;
        fense.SetActive(false);
    }

}
