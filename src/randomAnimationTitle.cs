using UnityEngine;
using System.Collections;

/// <summary>
/// Title screen loop that triggers one of two ship animations every three seconds.
/// </summary>
public class randomAnimationTitle : MonoBehaviour {

	public GameObject ship1, ship2;
	int selection;

	// Use this for initialization
	void Start () {
		// Runs before the coroutine's first pass, so the ship activated there stays shown.
		disableAllGO();
		StartCoroutine("live");
	}

	IEnumerator live () {
		while (true) {
			int currentSelection = selection;
			// Range's upper bound is exclusive for ints, so this picks 1 or 2.
			selection = Random.Range(1,3);
			// A repeat of the last choice becomes 999, which hits the default case, so no ship
			// plays twice in a row.
			if ( currentSelection == selection) {
				selection = 999;
			}
			switch (selection) {
			case 1:
				ship1.SetActive(true);
				ship1.GetComponent<Animator>().SetTrigger("trigger");
				break;
			case 2:
				ship2.SetActive(true);
				ship2.GetComponent<Animator>().SetTrigger("trigger");
				break;
			default:
				Debug.Log("no selecton");
				break;

			}
			yield return new WaitForSeconds (3f);
		}
	}

	void disableAllGO () {
		ship1.SetActive(false);
		ship2.SetActive(false);
	}
}
