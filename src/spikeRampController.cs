/*
 * Cycles two spikes. Each coroutine re-enables its spike whenever it is inactive, clears its
 * complete flag and may play its sound. Update disables a spike as soon as its animator's complete
 * flag is set, which lets the next coroutine check bring it back.
 */
using UnityEngine;
using System.Collections;

public class spikeRampController : MonoBehaviour
{
    public GameObject spike1;
    public GameObject spike2;
public bool init;

    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so the init guard keeps the
        // coroutines from starting twice. On later re-enables it restarts them, since disabling
        // the object stops its coroutines.
        if (init) {
        StartCoroutine("spiker1");
        StartCoroutine("spiker2");
        }
    }

	 void Start()
    {
        init = true;
        StartCoroutine("spiker1");
        StartCoroutine("spiker2");
    }

    void Update(){
    if (spike1.activeSelf){
        if (spike1.GetComponent<Animator>().GetBool("complete")){
            spike1.SetActive(false);
        } 
    }
     if (spike2.activeSelf){
        if (spike2.GetComponent<Animator>().GetBool("complete")){
            spike2.SetActive(false);
        } 
    }
    }

    IEnumerator spiker1()
    {
        while (true)
        {
            if (!spike1.activeSelf)
            {
                spike1.SetActive(true);
                spike1.GetComponent<Animator>().SetBool("complete", false);
                if (controller.playerDistance(gameObject) < 8)
                {
                // Sound plays only with the player within 8 units, and this spike's sound is
                // skipped while the other spike's sound is playing.
                if(!spike2.GetComponent<AudioSource>().isPlaying){
                spike1.GetComponent<AudioSource>().Play();
                }
            }
        }
            // Integer Random.Range(1, 2) excludes 2, so this wait is always 1 second.
            yield return new WaitForSeconds(Random.Range(1, 2));
        }
    }

    IEnumerator spiker2()
    {
        while (true)
        {
            if (!spike2.activeSelf)
            {
                spike2.SetActive(true);
                spike2.GetComponent<Animator>().SetBool("complete",false);
                 if (controller.playerDistance(gameObject) < 8)
                {
                if(!spike1.GetComponent<AudioSource>().isPlaying){
                    spike2.GetComponent<AudioSource>().Play();
                    }
                }
            }
            yield return new WaitForSeconds(Random.Range(1, 2));
        }
    }
}
