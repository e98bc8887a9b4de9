/*
 * Holds two public flags, armsUp and fenseUp; Start and Update are empty.
 */
using UnityEngine;

public class triggers : MonoBehaviour {
	public bool armsUp;
	public bool fenseUp;
	
	void Start () {
	}
	
	void Update () {
	}
}
