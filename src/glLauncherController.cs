/*
 * Drops bombs toward the player in bursts. While the player is within 15 units, the launch
 * coroutine releases one bomb each half second for its first four counted ticks. At count 10 it
 * clears cor, and Update starts a fresh burst. Each release spawns pbomb and, if a player exists,
 * gives it an impulse of forceOver toward the player horizontally and twice forceOver downward.
 * topParent moves to a random height between -4.5 and 4.5 on start and on each re-enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class glLauncherController : MonoBehaviour
{
    public GameObject pbomb;
    public GameObject topParent;
    public float forceOver;
    public bool cor;
    private bool init;

    /// <summary>
    /// On the first activation init is still false, so nothing happens here and Start does the
    /// work. Later enables start a new launch routine and reposition.
    /// </summary>
    private void OnEnable( ) {
        if (init) {
            init = true;
            StartCoroutine("launch");
            topParent.transform.localPosition = new Vector3( topParent.transform.localPosition.x, Random.Range(-4.5f, 4.5f), topParent.transform.localPosition.z );
        }
    }

    void Start()
    {
        if (!init) {
            init = true;
            StartCoroutine("launch");
            topParent.transform.localPosition = new Vector3( topParent.transform.localPosition.x, Random.Range( -4.5f, 4.5f ), topParent.transform.localPosition.z );
        }
    }

    void Update()
    {
        if(!cor)
        {
            StartCoroutine("launch");
        }
    }

    void release()
    {
        GameObject g = Instantiate(pbomb, transform.position, pbomb.transform.rotation);
        if (controller.player) {
            // The bomb is pushed sideways along the direction from the launcher to the player.
            Vector3 where = (controller.player.transform.position - transform.position).normalized;
            g.GetComponent<Rigidbody>( ).AddForce( where.x * forceOver, -forceOver * 2f, where.z * forceOver, ForceMode.Impulse );
        }
    }

    IEnumerator launch()
    {
        int time = 0;
        cor = true;
        while (true)
        {
            // time only advances while the player is in range, so a burst pauses rather than
            // resets when the player walks away.
            if (controller.playerDistance(gameObject) < 15)
            {
                // Counts 0 to 3 each release one bomb, so four bombs go out over 1.5 seconds of
                // in-range time.
                if (time == 0)
                {
                    release();
                }
                if (time == 1)
                {
                    release();
                }
                if (time == 2)
                {
                    release();
                }
                if (time == 3)
                {
                    release();
                }
                // Count 10 is reached after about five in-range seconds. The name-based stop ends
                // this routine at its next yield, and cor being false lets Update start a new one
                // on the next frame.
                if (time == 10)
                {
                    cor = false;
                    StopCoroutine("launch");
                }
                time++;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
