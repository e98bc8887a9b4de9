/*
 * Spawns a ring of tracker copies around this object and draws a line from this object to each
 * copy, then flickers those lines. Start builds the ring the first time and sets init, and each
 * later OnEnable rebuilds it; the first OnEnable runs before Start while init is still false, so
 * the ring is not built twice. OnDisable destroys the copies. Update keeps both ends of every line
 * on their objects, and the pause coroutine randomly shows or hides each line while lowering a
 * shared start alpha. A child named "RotateTracker" must exist, because it is moved to each ring
 * point to work out where that copy goes.
 */
using UnityEngine;
using System.Collections;

public class createCircleController : MonoBehaviour {
	public float intensity=1, radius;
	public int numberOfLines=100;
	public GameObject tracker;
	GameObject[] trackers;
    public Material lineMaterial;
	float rotatorY, rotatorX;
	Color startC,endC;
	bool init;
	void OnEnable(){
		if(init){
			trackers = new GameObject[numberOfLines];
			startC=Color.white;
			endC=Color.white;
			endC.a = 0;
			for(int i=0;i<trackers.Length;i++){
				// Angle step in radians between neighbouring trackers, the same on every pass; for
				// example, radius 10 and 100 lines give 10*100*0.00066 = 0.66 rad per tracker.
				float angleRatio=radius*trackers.Length*0.00066f;
				rotatorY = radius * Mathf.Cos(i*angleRatio);
				rotatorX = radius * Mathf.Sin(i*angleRatio);
				// The child is parked on the ring point at a height of -35, and its local offset
				// is added to this object's world position, so this object's rotation and scale do
				// not change the spawn point.
				transform.FindChild("RotateTracker").transform.localPosition=new Vector3(rotatorX,-35,rotatorY);
				Vector3 loc = gameObject.transform.position + transform.FindChild("RotateTracker").transform.localPosition;
				trackers[i] = Instantiate(tracker,loc,gameObject.transform.rotation);
				trackers[i].AddComponent(typeof(LineRenderer));
				trackers[i].GetComponent<LineRenderer>().material = lineMaterial;
				// Each line is 0 wide at this object's end and widens to a random 20–40 at the
				// tracker's end.
				trackers[i].GetComponent<LineRenderer>().SetWidth(0,Random.Range(20,40));
				// The copies are parented here, so they move with this object.
				trackers[i].transform.parent=gameObject.transform;
			}
			StartCoroutine("pause");
		}
	}
	// Use this for initialization
	void Start () {
		init=true;
		trackers = new GameObject[numberOfLines];
		startC=Color.white;
		endC=Color.white;
		endC.a = 0;
		for(int i=0;i<trackers.Length;i++){
			float angleRatio=radius*trackers.Length*0.00066f;
			rotatorY = radius * Mathf.Cos(i*angleRatio);
			rotatorX = radius * Mathf.Sin(i*angleRatio);
			transform.FindChild("RotateTracker").transform.localPosition=new Vector3(rotatorX,-35,rotatorY);
			Vector3 loc = gameObject.transform.position + transform.FindChild("RotateTracker").transform.localPosition;
            trackers[i] = Instantiate(tracker, loc, gameObject.transform.rotation);
            trackers[i].AddComponent(typeof(LineRenderer));
            trackers[i].GetComponent<LineRenderer>().material = lineMaterial;
            trackers[i].GetComponent<LineRenderer>().SetWidth(0,Random.Range(20,40));
			trackers[i].transform.parent=gameObject.transform;
		}
		StartCoroutine("pause");
	}
	void OnDisable(){
		for(int i=0;i<trackers.Length;i++){
			// The ring is destroyed on every disable and rebuilt by OnEnable on the next enable.
			Destroy(trackers[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<trackers.Length;i++){
			// Both endpoints are rewritten every frame, so the lines follow this object and the
			// trackers as they move.
			trackers[i].GetComponent<LineRenderer>().SetPosition(0,transform.position);
			trackers[i].GetComponent<LineRenderer>().SetPosition(1,trackers[i].transform.position);
		}
	}
	/// <summary>
	/// Every 0.1 s, each line gets a start alpha of either totalAlpha*intensity or 0 at even odds,
	/// and its end alpha is always 0. totalAlpha drops by 0.05 per tick, so the visible alpha
	/// reaches 0 after 20 ticks (2 s).
	/// </summary>
	IEnumerator pause(){
		float totalAlpha=1;
		while(true){
			for(int i = 0;i<trackers.Length;i++){
				if(Random.value>0.5f){
					startC.a = totalAlpha*intensity;
				}
				else{
					startC.a=0*intensity;
				}
				trackers[i].GetComponent<LineRenderer>().SetColors(startC, endC);
			}
			totalAlpha-=0.05f;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
