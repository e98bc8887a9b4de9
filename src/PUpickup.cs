/*
 * Handles power-up collisions on the ball. Speed, ramp and fence pickups set flags here and static
 * controller flags, and each schedules resetAll to clear the local flags; while speed is set, none
 * of the three can be picked up again. The invisibility pickup passes from the collision to Update
 * through invisiblePU, which starts a coroutine that switches the ball to layer 15 and tag
 * "Invisible" for five seconds, then signals Update through stopCor to restore layer 14 and tag
 * "Player".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PUpickup : MonoBehaviour {

    public bool speed;
    public bool ramp;
    public bool fense;
    bool reset = false;
    public bool invisiblePU;
    public GameObject invisible;
    bool stopCor;

     void Update()
    {

        // Each pickup queues one reset, five seconds after any boost has ended.
        if (!gameObject.GetComponent<rollBall>().isAcc &&
            reset)
        {
            Invoke("resetAll", 5);
            reset = false;
        }

        if (invisiblePU)
        {
            Debug.Log("start to be invisible");
            invisiblePU = false;
            StartCoroutine("invisibleCountdown");
        }

        if (stopCor)
        {
            stopCor = false;
            Debug.Log("stop invisible");
            gameObject.layer = 14;
            gameObject.tag = "Player";
            invisible.SetActive(false);
        }

    }

    IEnumerator invisibleCountdown()
    {

        while (true)
        {
            gameObject.layer = 15;
            gameObject.tag = "Invisible";
            invisible.SetActive(true);
            // Five seconds of invisibility; stopCor hands the restoring back to Update.
            yield return new WaitForSeconds(5);
            stopCor = true;

            StopCoroutine("invisibleCountdown");
        }

    }

    void resetAll()
    {
        ramp = false;
        reset = false;
        speed = false;
        fense = false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "speedPU" && !speed)
        {
            GetComponent<rollBall>().accelerate = true;
            speed = true;
            reset = true;
        }
            
            if (collision.gameObject.tag == "RampPU" && !speed)
            {
            // Index 2 of the AudioSources needs at least three AudioSource components on this
            // object; the fence pickup uses index 1.
            GetComponents<AudioSource>()[2].Play();
            controller.fenseUp = false;
                controller.armsUp = false;
                ramp = true;
                reset = true;
            }

            if (collision.gameObject.tag == "FensePU" && !speed)
            {
            GetComponents<AudioSource>()[1].Play();
            controller.armsUp = true;
                controller.fenseUp = true;
                fense = true;
                reset = true;
            }

        if (collision.gameObject.tag == "invisaPU")
        {
            invisiblePU = true;
        }

    }
    
}
