/*
 * Sets up a rotating blade obstacle. On Start and later re-enables it matches blade particle
 * emission to the graphics setting, picks a random height within ±3.3 and a random spin direction,
 * and starts spin, which every 2 or 3 seconds picks a new direction and fires the animator
 * trigger. Update plays the sound when the player is within 5 units and the animator's isOpen
 * flag, set by twirlerOpenDetector, is true.
 */
using UnityEngine;
using System.Collections;

public class twirlerController : MonoBehaviour
{
    public ParticleSystem[] blades;

    bool init;

    void OnEnable()
    {
        // OnEnable also runs before Start on the first activation, so init leaves that first setup
        // to Start. Later re-enables repeat it and restart spin, since disabling stops it.
        if (init)
        {
            foreach (ParticleSystem ps in blades){
            if (!controller.highGraphics)
            {
                controller.emission(ps, false);  
            } else {
                controller.emission(ps, true);  
            }
            }
            transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-3.3f, 3.3f), transform.localPosition.z);

            if (Random.value > 0.5f)
            {
                GetComponent<Animator>().SetBool("reverse", true);
            }
            else {
                GetComponent<Animator>().SetBool("reverse", false);
            }
            if (Random.value > 0.5f)
            {
                GetComponent<Animator>().SetTrigger("trigger");
            }

            StartCoroutine("spin");
        }
    }


    void Start()
    {
        init = true;
        // Rebind resets the animator to its default state before the random direction and trigger
        // are applied.
        GetComponent<Animator>().Rebind();
        foreach (ParticleSystem ps in blades){
        if (!controller.highGraphics)
            {
                controller.emission(ps, false);  
            } else {
                controller.emission(ps, true);  
            }
        }
        transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-3.3f, 3.3f), transform.localPosition.z);

        if (Random.value > 0.5f)
        {
            GetComponent<Animator>().SetBool("reverse", true);
        }
        else {
            GetComponent<Animator>().SetBool("reverse", false);
        }
        if (Random.value > 0.5f)
        {
            GetComponent<Animator>().SetTrigger("trigger");
        }

        StartCoroutine("spin");
    }

    void Update() {
        if (controller.playerDistance(gameObject) < 5)
        {
            if(!GetComponent<AudioSource>().isPlaying){
                if (GetComponent<Animator>().GetBool("isOpen")){ 
            GetComponent<AudioSource>().Play();
            }
            }
        }
    }

    IEnumerator spin()
    {
        while (true)
        {
            if (Random.value > 0.5f)
            {
                GetComponent<Animator>().SetBool("reverse", true);
            }
            else {
                GetComponent<Animator>().SetBool("reverse", false);
            }
            GetComponent<Animator>().SetTrigger("trigger");
            // Integer Random.Range(2, 4) gives a wait of 2 or 3 seconds.
            yield return new WaitForSeconds(Random.Range(2, 4));
        }
    }
}
