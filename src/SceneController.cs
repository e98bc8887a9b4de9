/*
 * Loads the scene at build index sceneNumber on top of the current one at startup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour {

    public int sceneNumber = 1;

	void Start () {
        SceneManager.LoadScene(sceneNumber, LoadSceneMode.Additive);
	}
	
   
}
