/*
 * Places a fire hazard at a random local height between limit1 and limit2, then switches its
 * flames and collider on and off at random intervals of 0.5 to 2 seconds. Start does the first
 * placement and starts the flame coroutine. Later re-enables repeat both only once init is set, so
 * the first OnEnable, which runs before Start, does nothing. While the collider is on, anything
 * that collides is pushed away from the hazard through its Rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class firewallActivator : MonoBehaviour {
    public Collider coll;
    public GameObject flames;
    public GameObject smoke;
    public AudioSource flamesSound;
    public float limit1;
    public float limit2;
    private bool isOn;
    private bool init;

    private void OnEnable( ) {
        // init is false on the first activation, so Start handles that placement and no second
        // flame coroutine is started.
        if (init) {
            transform.localPosition = new Vector3( transform.localPosition.x, Random.Range( limit1, limit2 ), transform.localPosition.z );
            StartCoroutine( "flame" );
        }
    }

    private void Start( ) {
        transform.localPosition = new Vector3( transform.localPosition.x, Random.Range( limit1, limit2 ), transform.localPosition.z );
        init = true;
        StartCoroutine("flame");
    }

    private void Update( ) {
        controller.soundDistance( flamesSound );
    }

    /// <summary>
    /// The starting value of time is replaced on every pass, so each wait is a fresh random 0.5 to
    /// 2 seconds. Each pass flips isOn, and in both states the flameFWR child and the smoke follow
    /// controller.highGraphics again, so a graphics change shows up at the next toggle.
    /// </summary>
    private IEnumerator flame( ) {
        float time = 2f;
        while (true) {
            time = Random.Range( 0.5f, 2f );
            if (isOn == true) {
                coll.enabled = false;
                flames.SetActive( false );
                if (!controller.highGraphics) {
                    flames.transform.Find( "flameFWR" ).gameObject.SetActive( false );
                    smoke.SetActive( false );
                } else {
                    flames.transform.Find( "flameFWR" ).gameObject.SetActive( true );
                    smoke.SetActive( true );
                }
                isOn = false;
            } else {
                coll.enabled = true;
                flames.SetActive( true );
                if (!controller.highGraphics) {
                    flames.transform.Find( "flameFWR" ).gameObject.SetActive( false );
                    smoke.SetActive( false );
                } else {
                    flames.transform.Find( "flameFWR" ).gameObject.SetActive( true );
                    smoke.SetActive( true );
                }
                isOn = true;
            }
            yield return new WaitForSeconds( time );
        }
    }

    private void OnCollisionEnter( Collision c ) {
        // Explosion force 4000 from this hazard's position, radius 5, upward modifier 2.
        c.gameObject.GetComponent<Rigidbody>().AddExplosionForce( 4000f, transform.position, 5f, 2f );
    }
}
