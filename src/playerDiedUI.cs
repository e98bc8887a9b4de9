/*
 * Hides this text and button at start. While controller.playerDead is set, it shows both and grows
 * the font by two each frame until the size reaches 300.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerDiedUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Text>().enabled = false;
		gameObject.GetComponent<Button>().enabled = false;
		}
	
	// Update is called once per frame
	void Update () {
		if(controller.playerDead){
			gameObject.GetComponent<Button>().enabled = true;
			gameObject.GetComponent<Text>().enabled = true;
			if(gameObject.GetComponent<Text>().fontSize < 300){
				gameObject.GetComponent<Text>().fontSize +=2;
				}
			}
		else{
			// Only the text is hidden here; the button and the grown font size are left as they
			// are.
			gameObject.GetComponent<Text>().enabled = false;
			}
		}
	}
