using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script for gameobjects in score list
/// </summary>

public class scoreXController : MonoBehaviour {

	/// <summary>
	/// Copies the given score and date strings into its two text objects.
	/// </summary>
	public GameObject scoreGO, dateGO;
	public string score, date;
	bool listed;

	void Update () {
		if ( !listed) {
			scoreGO.GetComponent<Text>().text = score;
			dateGO.GetComponent<Text>().text = date;
			// The flag is never set true, so the texts are rewritten every frame.
			listed = false;
		}
	}
}
