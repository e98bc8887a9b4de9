/*
 * Handles the title menu buttons. LoadPlay blurs the camera, stops the music, plays the button
 * feedback, fades out after 1 s and loads a random scene 0.5 s later. infoEnter and infoExit
 * record which view is wanted and set checkMenuChange. Update then waits for the canvas animator's
 * isBlack flag before switching controlTitle's camera, calling RampRater.data first when select is
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class titleActions : MonoBehaviour {
	public GameObject title;
	public GameObject score1;
	public GameObject help;
	public GameObject canvas;
	public GameObject button1;
	public BlurOptimized cameraBlur;
	int select;
	public ControllerTitle controlTitle;
	public musicController referenceMusic;
	bool isPaused;
	public bool checkMenuChange;

	void Update(){
		if (checkMenuChange){
			if (canvas.GetComponent<Animator>().GetBool("isBlack")){
				if (select == 1){
					RampRater.data();
					controlTitle.cameraNumber = 1;
					checkMenuChange = false;
				} else {
					controlTitle.cameraNumber = 2;
					checkMenuChange = false;
				}
			}
		}
	}

	public void LoadPlay()
    {
		cameraBlur.enabled = true;
		referenceMusic.stopAll();
		referenceMusic.destroyMe = true;
		button1.GetComponent<AudioSource>().Play();
        button1.GetComponent<Animator>().SetTrigger("trigger");
        Invoke("loadNow", 1.5f);
		Invoke("fadeOut", 1f);
    }

	IEnumerator blurOut(){
		while (true){
			yield return new WaitForSeconds(0.1f);
		}
	}
	

	public void score(){
		GetComponent<Animator>().SetTrigger("score");
	}

	public void scoreReturn(){ 
		GetComponent<Animator>().SetTrigger("menu");
	}

	 public void infoEnter(){
		canvas.GetComponent<Animator>().SetTrigger("fade");
		select = 2;
		checkMenuChange = true;
	}

	public void infoExit(){
		GetComponent<Animator>().SetTrigger("menu");
		select = 1;
		checkMenuChange = true;
	}

	void loadNow(){
		// Integer Random.Range(1, 10) picks a build index from 1 to 9.
		SceneManager.LoadScene(Random.Range(1,10));
	}

	void fadeOut(){
		GetComponent<Animator>().SetTrigger("fadeOut");
	}
}
