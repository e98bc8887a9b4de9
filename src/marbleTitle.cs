/*
 * Fires the "jump" trigger on this object's Animator at start and then every 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class marbleTitle : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine("animate");
    }

    IEnumerator animate()
    {
        while (true)
        {
            GetComponent<Animator>().SetTrigger("jump");
            yield return new WaitForSeconds(2);
        }
    }
}
