/*
 * Destroys this object on the first frame its ParticleSystem is not playing, including a system
 * that never started.
 */
using UnityEngine;

public class killAfterEmit : MonoBehaviour
{
    void Update()
    {
        if (!GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
