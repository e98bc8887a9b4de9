using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laserFire : MonoBehaviour
{
    bool fireNow;                   // start firing
    public float force;             // laser speed
    bool cour;                      // is deactivate coroutine active?
    bool hasColl;                   // does the laser have a collision point?
    // This is the particle effect that plays on start. It is different
    // because it is independent of the laser. The other effects move with the 
    // laser.
    public ParticleSystem popStart;     
    public GameObject line;         // this is the effect placed at the collision point
    public GameObject laserBreaks;  // this is the srp effect object

    /// <summary>
    /// Resetting on enable lets a pooled laser fire again after timeDeactive disabled it.
    /// </summary>
    private void OnEnable() {
        hasColl = false;
        fireNow = true;
        gameObject.GetComponent<TrailRenderer>( ).enabled = true;
    }
    void Update()
    {
        if (fireNow)
        {
            // The start effects and sound are triggered only when popStart is idle, so they do not
            // restart every frame.
            if (!popStart.isPlaying)
            {
                line.GetComponent<ParticleSystem>().Play();
                popStart.Play();
                gameObject.GetComponent<AudioSource>().Play();
            }
            fire();
            if(!cour)
            {                
                StartCoroutine("timeDeactive");
            }
        }
    }

    // this method fires the laser of destiny
    void fire()
    {
        if (!hasColl)
        {
            line.transform.position = gameObject.transform.position;
        }
        // The velocity is re-aimed at the player every frame, which makes the shot home in.
        // controller.player must be non-null while firing.
        gameObject.GetComponent<Rigidbody>().velocity = ((controller.player.transform.position - transform.position).normalized) * force;
    }

    /// <summary>
    /// On impact, homing stops and the laser snaps back to its muzzle offset, while the break
    /// effect stays at the contact point.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {        
        laserBreaks.transform.position = collision.contacts[0].point;
        laserBreaks.SetActive(true);
        hasColl = true;
        line.GetComponent<ParticleSystem>().Stop();
        fireNow = false;
        transform.localPosition = new Vector3(0, 0, 1.5f);
        gameObject.GetComponent<TrailRenderer>( ).enabled = false;
    }

    /// <summary>
    /// The check happens before each one-second wait, so the laser shuts off on the third pass,
    /// about 2 seconds after firing began, whether or not it hit.
    /// </summary>
    IEnumerator timeDeactive()
    {
        int timer = 0;
        while(true)
        {
            cour = true;
            if(timer>1)
            {
                laserBreaks.SetActive(false);
                gameObject.GetComponent<AudioSource>().Stop();
                line.GetComponent<ParticleSystem>().Stop();
                popStart.Stop();
                cour = false;
                transform.localPosition = new Vector3(0, 0, 1.5f);
                // Stopping all coroutines and clearing cour lets the next enable start a new
                // timer.
                StopAllCoroutines();
                gameObject.SetActive(false);
            }
            timer++;
            yield return new WaitForSeconds(1);
        }
    }
}
