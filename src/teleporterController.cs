/*
 * Moves the player from this portal to one of two exit trackers. Start and later re-enables match
 * the particle effects to the graphics setting, pick a random portal height within ±4.5 and start
 * moveTracker, which every 0.1 s bounces tracker1 above the portal and tracker2 below it. A player
 * collision sends the ball to either tracker at random and shows the in and out effects. Update
 * replays effects requested through inE and outE and turns both off once neither particle system
 * is still playing.
 */
using UnityEngine;
using System.Collections;

public class teleporterController : MonoBehaviour
{
    public bool inE;
    public bool outE;
    bool checkTurnOff;
    public Transform tracker1;
    public Transform tracker2;
    public GameObject teleportEffectIn;
    public GameObject teleportEffectOut;
    public GameObject[] psEffects;

    bool init;

    void OnEnable()
    {
        // OnEnable also runs before Start on the first activation, so init leaves that first setup
        // to Start. Later re-enables repeat the setup and restart moveTracker, since disabling
        // stops it.
        if (init)
        {
            if (!controller.highGraphics)
            {
                foreach (GameObject cc in psEffects) {
                    cc.SetActive(false);
                }
            } else {
                foreach (GameObject cc in psEffects) {
                    cc.SetActive(true);
                }
            }
            teleportEffectIn.SetActive(false);
            teleportEffectOut.SetActive(false);
            StartCoroutine("moveTracker");
            transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-4.5f, 4.5f), transform.localPosition.z);

            tracker1.transform.localPosition = new Vector3(tracker1.localPosition.x, transform.localPosition.y, tracker1.localPosition.z);
            tracker2.transform.localPosition = new Vector3(tracker2.localPosition.x, transform.localPosition.y, tracker2.localPosition.z);

        }
    }


    void Start()
    {
            if (!controller.highGraphics)
            {
                foreach (GameObject cc in psEffects) {
                    cc.SetActive(false);
                }
            } else {
                foreach (GameObject cc in psEffects) {
                    cc.SetActive(true);
                }
            }
            teleportEffectIn.SetActive(false);
            teleportEffectOut.SetActive(false);
        init = true;
        StartCoroutine("moveTracker");
        transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-4.5f, 4.5f), transform.localPosition.z);
       
       tracker1.transform.localPosition = new Vector3(tracker1.localPosition.x, transform.localPosition.y, tracker1.localPosition.z);
        tracker2.transform.localPosition = new Vector3(tracker2.localPosition.x, transform.localPosition.y, tracker2.localPosition.z);

    }

    void Update()
    {
        if (inE)
        {
            teleportEffectIn.SetActive(true);
            // Simulate with time 0 and restart set resets the system, so the effect plays again
            // from its start.
            teleportEffectIn.GetComponent<ParticleSystem>().Simulate(0, true, true);
            inE = false;
            checkTurnOff = true;
        }
        if (outE)
        {
            teleportEffectOut.SetActive(true);
            teleportEffectOut.GetComponent<ParticleSystem>().Simulate(0, true, true);
            outE = false;
            checkTurnOff = true;
        }
        // Both effects stay active until neither system is playing, so an in effect that has
        // finished waits for the out effect to finish too.
        if (checkTurnOff)
        {
            if (!teleportEffectIn.GetComponent<ParticleSystem>().isPlaying && !teleportEffectOut.GetComponent<ParticleSystem>().isPlaying)
            {
                teleportEffectIn.SetActive(false);
                teleportEffectOut.SetActive(false);
                checkTurnOff = false;
            }
        }

    }

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            teleportEffectOut.SetActive(true);
            teleportEffectIn.SetActive(true);
            // Integer Random.Range(0, 2) returns 0 or 1, giving an even choice between the two
            // trackers; the in effect is moved to the chosen exit.
            if (Random.Range(0, 2) == 1)
            {
                c.transform.position = tracker1.position;
                teleportEffectIn.transform.position = tracker1.position;
                Debug.Log("tele left");
            }
            else
            {
                c.transform.position = tracker2.position;
                teleportEffectIn.transform.position = tracker2.position;
                Debug.Log("tele right");
            }
            checkTurnOff = true;
        }
    }

    IEnumerator moveTracker()
    {
        float sine1 = 0;
        float sine2 = 0;
        float far = 9;
        while (true)
        {
            // Tracker1 bounces between 3 above the portal and height 9. With the portal at 2 the
            // range length is 4, so it moves between 5 and 9. The speed factor is redrawn from 5
            // to 9 on every step, so the tracker jumps to a new point rather than gliding.
            sine1 = Mathf.PingPong(Time.time * Random.Range(5, 10), far - transform.localPosition.y - 3) + transform.localPosition.y + 3;
            tracker1.localPosition = new Vector3(tracker1.localPosition.x, sine1, tracker1.localPosition.z);
            // Tracker 2 mirrors this below, between 3 under the portal and depth 9, placed as
            // negative values.
            sine2 = Mathf.PingPong(Time.time * Random.Range(5, 10), Mathf.Abs(-far - transform.localPosition.y) - 3) - transform.localPosition.y + 3;
            // With the portal at 2, sine2 runs from 1 to 9, which places tracker2 between -1 and
            // -9.
            tracker2.localPosition = new Vector3(tracker2.localPosition.x, -sine2, tracker2.localPosition.z);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
