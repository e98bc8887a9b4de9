/*
 * Fills this object once with a row per positive stored score, then rebuilds the list whenever the
 * stats object raises its reset flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreLister : MonoBehaviour {

	public controllerStats reference;
	public GameObject score;
	bool listed;


	// Update is called once per frame
	void Update () {
		if ( !listed) {
			// The loop length comes from referenceDate, so referenceScore needs at least as many
			// entries.
			for ( int i = 0; i < reference.referenceDate.Length; i++) {
				if ( reference.referenceScore[i] > 0) {
					GameObject scoreTmp = Instantiate(score);
					scoreTmp.GetComponent<scoreXController>().score = reference.referenceScore[i].ToString();
					scoreTmp.GetComponent<scoreXController>().date = reference.referenceDate[i].ToString("MMMM-dd-yyyy");
					scoreTmp.transform.parent = gameObject.transform;
					// Rows are placed by index, not by count, so a zero score leaves a gap: index
					// 0 sits at y 180, index 2 at y −34.
					scoreTmp.transform.localPosition = new Vector3(137,180 - 107 * i,0);
					scoreTmp.transform.localScale = new Vector3(3.103448f, 3.103448f, 1);
				}
			}
			listed = true;
		}
		// Old rows are removed before the rebuild.
		if ( reference.reset) {
			foreach ( scoreXController row in GetComponentsInChildren<scoreXController>())
				Destroy(row.gameObject);
			listed = false;
			reference.reset = false;
		}
	}
}
