/*
 * Prepares a fixed set of ramp obstacle pieces and can hide them all again. Start gives every
 * referenced piece a MeshCollider and paints it with the shared floor material. closeAll
 * deactivates each piece and puts it back at its rest position under its parent. Both methods walk
 * the same pieces, so a piece added to one should be added to the other.
 */
using UnityEngine;

public class rampList : MonoBehaviour {

	public int rampType;
	public Material floor;
	public GameObject closed;
	public GameObject[] hole;
	public GameObject[] mine;
	public GameObject[] sink;
	public GameObject pusher;
	public GameObject glauncher;
	public GameObject canon;
	public GameObject wind;
	public GameObject teleport;
	public GameObject elevator;
	public GameObject firewall;
	public GameObject openFense;
	public GameObject spike;
	public GameObject twirler;

	void Start () {
		// Holes keep their own first material and only the second slot is swapped for floor, so
		// each hole mesh needs at least two materials; materials hands back a copy, which is why
		// the edited array is assigned back to the renderer.
		foreach (GameObject h in hole) {
			h.AddComponent<MeshCollider>();
			Material[] tmp;
			tmp = h.GetComponent<MeshRenderer>().materials;
			tmp[1] = floor;
			h.GetComponent<MeshRenderer>().materials = tmp;
		}
		foreach (GameObject h in mine) {
			h.AddComponent<MeshCollider>();
			h.GetComponent<MeshRenderer>().material = floor;
		}
		foreach (GameObject h in sink) {
			h.AddComponent<MeshCollider>();
			h.GetComponent<MeshRenderer>().material = floor;
		}
        // The single pieces get the same collider and floor setup as the array entries, and an
        // unassigned field stops Start at that line.
        pusher.AddComponent<MeshCollider>();
		closed.AddComponent<MeshCollider>();
		glauncher.AddComponent<MeshCollider>();
		canon.AddComponent<MeshCollider>();
		wind.AddComponent<MeshCollider>();
		teleport.AddComponent<MeshCollider>();
		elevator.AddComponent<MeshCollider>();
		firewall.AddComponent<MeshCollider>();
		openFense.AddComponent<MeshCollider>();
		spike.AddComponent<MeshCollider>();
		twirler.AddComponent<MeshCollider>();

		pusher.GetComponent<MeshRenderer>().material = floor;			
		glauncher.GetComponent<MeshRenderer>().material = floor;	
		canon.GetComponent<MeshRenderer>().material = floor;	
		wind.GetComponent<MeshRenderer>().material = floor;	
		teleport.GetComponent<MeshRenderer>().material = floor;	
		elevator.GetComponent<MeshRenderer>().material = floor;	
		closed.GetComponent<MeshRenderer>().material = floor;	
		firewall.GetComponent<MeshRenderer>().material = floor;
		openFense.GetComponent<MeshRenderer>().material = floor;
		spike.GetComponent<MeshRenderer>().material = floor;
		twirler.GetComponent<MeshRenderer>().material = floor;

	}

    /// <summary>
    /// Deactivates every piece and resets its local position; most rest at the parent's origin, but
    /// sinks sit one unit lower, the elevator eight units lower, and the teleport five units back
    /// on x with a fixed rotation of 270, 180, 0.
    /// </summary>
    public void closeAll () {
		foreach (GameObject h in hole) {
			h.transform.localPosition = new Vector3(0,0,0);
			h.SetActive(false);
		}
		foreach (GameObject h in mine) {
			h.SetActive(false);
			h.transform.localPosition = new Vector3(0,0,0);
		}
		foreach (GameObject h in sink) {
			h.SetActive(false);
			h.transform.localPosition = new Vector3(0,-1f,0);
		}
		closed.SetActive(false);
		closed.transform.localPosition = new Vector3(0,0,0);
        glauncher.SetActive(false);
		glauncher.transform.localPosition = new Vector3(0,0,0);
		canon.SetActive(false);
		canon.transform.localPosition = new Vector3(0,0,0);
        wind.SetActive(false);
		wind.transform.localPosition = new Vector3(0,0,0);
		pusher.SetActive(false);
		pusher.transform.localPosition = new Vector3(0,0,0);
		teleport.SetActive(false);
		teleport.transform.localPosition = new Vector3(-5f,0,0);
		teleport.transform.localRotation = Quaternion.Euler(270,180,0);
		elevator.SetActive(false);
		elevator.transform.localPosition = new Vector3(0,-8f,0);
		firewall.SetActive(false);
		firewall.transform.localPosition = new Vector3(0,0,0);
		openFense.SetActive(false);
		openFense.transform.localPosition = new Vector3(0,0,0);
		spike.SetActive(false);
		spike.transform.localPosition = new Vector3(0,0,0);
		twirler.SetActive(false);
		twirler.transform.localPosition = new Vector3(0,0,0);
	}

}
