/*
 * Plays background music from two instantiated audio holders, one for the intro and one for
 * gameplay, with IntroMode choosing which is used. Each frame Update compares the music setting
 * from controllerStats with toggleMode. When they differ it stops every source, starts a random
 * track if music is now on, and records the new setting. playNext then moves currentTrack to the
 * next source whenever the current one stops. Setting destroyMe removes both holders and this
 * component.
 */
using UnityEngine;

public class musicController : MonoBehaviour {

	public GameObject musicIntroGO;
	public GameObject musicGameGO;

	public bool IntroMode = false;
	

	bool toggleMode = false;

	private int currentTrack;

	public bool destroyMe = false;

	/// <summary>
	/// Inverting toggleMode makes the next Update see a changed setting, so it stops all music and,
	/// if music is on, starts a random track.
	/// </summary>
	void OnResume(){
		toggleMode = !GetComponent<controllerStats>().getMusic();
		}

		void Start(){

			// Starting with the inverse of the setting makes the first Update treat it as changed
			// and begin playback.
			toggleMode = !GetComponent<controllerStats>().getMusic();

			destroyMe = false;

			// The prefab fields are overwritten with their scene copies, so all later calls act on
			// the copies.
			musicIntroGO = Instantiate (musicIntroGO);
			musicGameGO = Instantiate (musicGameGO);
			}

	void Update(){
			if(destroyMe){
				Destroy(musicIntroGO);
				Destroy(musicGameGO);
				Destroy(GetComponent<musicController>());
				}

			// Skipped once destroyMe is set, so no track is restarted on holders queued for
			// destruction.
			if(GetComponent<controllerStats>().getMusic() != toggleMode && !destroyMe){
					stopAll();
					if(GetComponent<controllerStats>().getMusic()) {playRandom();}

					toggleMode = GetComponent<controllerStats>().getMusic();
				
				}	

			if(!destroyMe){
				playNext();
				}
			}
	
	public void stopAll(){
		foreach (AudioSource source in musicIntroGO.GetComponents<AudioSource>()){
			source.Stop();
			}

		foreach (AudioSource source in musicGameGO.GetComponents<AudioSource>()){
			source.Stop();
			}

		Debug.Log("all music stop");
		}

	void playRandom(){
		if(!IntroMode){
			int rand = Random.Range(0, musicGameGO.GetComponents<AudioSource>().Length);
			currentTrack = rand;


			musicGameGO.GetComponents<AudioSource>()[rand].Play();
			}
		else{
			int rand = Random.Range(0, musicIntroGO.GetComponents<AudioSource>().Length);
			Debug.Log(rand);
			currentTrack = rand;


			musicIntroGO.GetComponents<AudioSource>()[rand].Play();
			}
		}

	void playNext(){
		if(GetComponent<controllerStats>().getMusic()){
			
			if(!IntroMode){
				if(!musicGameGO.GetComponents<AudioSource>()[currentTrack].isPlaying){
				
					currentTrack = currentTrack + 1;
				
					// Wraps around: with three sources, index 2 advances to 3 and is reset to 0.
					if(currentTrack >= musicGameGO.GetComponents<AudioSource>().Length) {currentTrack = 0;}
					Debug.Log("MUSIC track switch");							
					musicGameGO.GetComponents<AudioSource>()[currentTrack].Play();
					}
				}
			else{
				if(!musicIntroGO.GetComponents<AudioSource>()[currentTrack].isPlaying){				
						currentTrack = currentTrack + 1;				
						if(currentTrack >= musicIntroGO.GetComponents<AudioSource>().Length) {currentTrack = 0;}			
						musicIntroGO.GetComponents<AudioSource>()[currentTrack].Play();
					}
				}
			}

		}
	}
