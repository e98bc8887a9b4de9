/*
 * Runs a thrown bomb that explodes on a one-second countdown. Setting detonate, which starts out
 * true, shows the meshes, hides the explosion and starts detonator. FixedUpdate gives one upward
 * impulse once a Rigidbody exists and then pulls down steadily. At timer 3 the bomb damages a
 * nearby player, pushes the player, plays a random sound, shows the explosion and hides its
 * meshes; at timer 0 it destroys itself.
 */
using UnityEngine;
using System.Collections;

public class timeBomb : MonoBehaviour
{
    public float force = 1;
    public int realTimer = 3;
    public bool detonate = true;
    public blink pbombBlink;
    int timer;
    bool thrown;
    public bool exploding;
    public GameObject exploder;

    void Start()
    {
        transform.rotation = Quaternion.Euler(Random.Range(-180, 180), Random.Range(-180, 180), Random.Range(-180, 180));
    }
    void Update()
    {
        if (detonate)
        {
            foreach (MeshRenderer mr in gameObject.GetComponentsInChildren<MeshRenderer>()) {
                mr.enabled = true;
            }
            // The explosion fires at 3 and removal happens at 0. With realTimer 3 the timer starts
            // at 5, so the bomb explodes 2 seconds after starting and is destroyed 3 seconds after
            // that.
            timer = realTimer+2;
            exploder.SetActive(false);
            detonate = false;
            StartCoroutine("detonator");

        }
    }


    void FixedUpdate()
    {
        if (gameObject.GetComponent<Rigidbody>())
        {
            if (!thrown)
            {
                gameObject.GetComponent<Rigidbody>().AddForce(0, force, 0, ForceMode.Impulse);
                thrown = true;
            }
        }
        if (thrown)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(0, -5, 0);
        }
    }

    IEnumerator detonator()
    {
        while (true)
        {
            if (timer == 3)
            {
                if (controller.player)
                {
                    if (controller.playerDistance(gameObject) < 5)
                    {
                        controller.player.GetComponent<damangeFX>().electricDamage(true);
                    }
                    
                        // The push is applied whatever the distance, with a 5-unit radius passed
                        // to AddExplosionForce.
                        controller.player.GetComponent<Rigidbody>().AddExplosionForce(15000, transform.position, 5);
                    
                    // Picks the first or second AudioSource, so at least two must be attached.
                    gameObject.GetComponents<AudioSource>()[Random.Range(0,2)].Play();
                    exploding = true;
                    exploder.GetComponent<ParticleSystem>().Simulate(0, true, true);
                    exploder.SetActive(true);
                    foreach (MeshRenderer mr in gameObject.GetComponentsInChildren<MeshRenderer>()) {
                        mr.enabled = false;
                    }
                }
            }
            if (timer == 0)
            {
                Destroy(gameObject);
            }
            timer--;

            yield return new WaitForSeconds(1);
        }
    }
}
