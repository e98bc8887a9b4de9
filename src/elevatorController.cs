/*
 * Raises and lowers an animated elevator. Once per second, lift may raise it with an 80% chance if
 * it is down, adding its collider and firing "up". It lowers the elevator once the Animator's
 * "isUp" bool is true (elevatorDetect sets it) and the player is farther than 15 away. While the
 * player stays far away, it keeps cycling up and down. Update plays the sound once per rise when
 * the player comes within 15 while it is up.
 */
using UnityEngine;
using System.Collections;

public class elevatorController : MonoBehaviour {
	public GameObject boxCollider;
	public GameObject target;
	bool isUp;
	public AudioSource playMe;
	bool canPlay;
	float chance=0.8f;
	Animator aself;
    bool init;

    void OnEnable() {
        if (init)
        {
            // Re-enabling resets both the field and the Animator bool, so a new cycle starts from
            // down.
            isUp = false;
            aself = gameObject.GetComponent<Animator>();
            aself.SetBool("isUp", false);
            StartCoroutine("lift");
        }
    }
    // Use this for initialization
    void Start () {
        init = true;
		aself = gameObject.GetComponent<Animator>();
		StartCoroutine("lift");
	}
	
	// Update is called once per frame
	void Update () {
		if (aself.GetBool("isUp") && canPlay && controller.playerDistance(gameObject)<15){
			playMe.Play();
			canPlay=false;
		}
	}
	IEnumerator lift(){
		while(true){
			// The isUp field blocks another raise until the elevator has been lowered.
			if(Random.Range(0,1f)<chance&&!isUp){
				addCollider();
				aself.SetTrigger("up");
				canPlay=true;
				isUp=true;
			}
			// Lowering waits for the Animator to report the up state, not just the trigger, so it
			// never starts halfway through rising.
			if(aself.GetBool("isUp")&&controller.playerDistance(gameObject)>15){
				removeCollider();
				aself.SetTrigger("down");
				aself.SetBool("isUp",false);
				isUp=false;
				canPlay=true;
			}
			yield return new WaitForSeconds(1f);
		}
	}
	void removeCollider(){
		if(boxCollider.GetComponent<BoxCollider>()){
			Destroy(boxCollider.GetComponent<BoxCollider>());
		}
	}
	void addCollider(){
		// The collider only exists while the elevator is raised; its center and size are in
		// boxCollider's local units.
		if(!boxCollider.GetComponent<BoxCollider>()){
			boxCollider.AddComponent<BoxCollider>();
			boxCollider.GetComponent<BoxCollider>().center=new Vector3(0,0,-0.135f);
			boxCollider.GetComponent<BoxCollider>().size=new Vector3(1.94f,1.94f,0.146f);
		}
	}
}
