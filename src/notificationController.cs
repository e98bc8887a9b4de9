/*
 * Shows one-time jump and stop tutorial panels. A panel appears only when its trigger flag is set,
 * the matching notifier in controllerStats is false, and messageLock is unlocked. Showing a panel
 * freezes the game by pausing audio and setting the time scale to zero. The DS methods close the
 * panel and also set the notifier; the GI methods only close it and unfreeze.
 */
using UnityEngine;

public class notificationController : MonoBehaviour {

	public messageController messageLock;
	public controllerStats getNotifies;
	public GameObject jump;
	public GameObject stop;

	public bool triggerJump;
	public bool triggerStop;

	// Use this for initialization
	void Start () {
		triggerJump = false;
		jump.SetActive(false);
		}
	
	// Update is called once per frame
	void Update () {
		if(triggerJump == true && getNotifies.getJumpNotifier() == false && messageLock.locked == false){
			
			// The flag is cleared first so the panel is shown only once per trigger.
			triggerJump = false;
			freeze();
			jump.SetActive(true);
			}

		if(triggerStop == true && getNotifies.getStopNotifier() == false && messageLock.locked == false){
			
			triggerStop = false;
			freeze();
			stop.SetActive(true);
			}
		}

	void freeze(){
		AudioListener.pause = true;
		Time.timeScale = 0;
		}

	void unfreeze(){
		Debug.Log("unfreeze");
		AudioListener.pause = false;		
		Time.timeScale = 1;
		Debug.Log(Time.timeScale.ToString());
		}

	public void jumpDS(){
		jumpGI();		
		getNotifies.setJumpNotifer(true);
		}
	public void jumpGI(){
		jump.GetComponent<Animator>().SetTrigger("close");
		controller.player.GetComponent<rollBall>().jumpEnabled = true;		
		// Invoke counts scaled time, so the 0.25 s delay can only elapse because unfreeze restores
		// the time scale to 1 right after.
		Invoke("disableJump", 0.25f);
		unfreeze();
		}

	void disableJump(){
		jump.SetActive(false);
		}

	public void stopDS(){
		stopGI();
		getNotifies.setStopNotifer(true);
		}
	public void stopGI(){
		stop.GetComponent<Animator>().SetTrigger("close");
		Invoke("disableStop", 0.25f);
		unfreeze();
		}

	void disableStop(){
		stop.SetActive(false);
		}
}
