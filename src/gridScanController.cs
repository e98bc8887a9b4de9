/*
 * While enabled, fires either the "horizontal" or "vertical" trigger on this object's Animator
 * every 4 seconds, picking each with even odds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gridScanController : MonoBehaviour
{
    private void OnEnable() {
        StartCoroutine("repeatSomething");
    }

    IEnumerator repeatSomething()
    {
        while (true)
        {
            // The int overload of Random.Range excludes the upper bound, so the result is 0 or 1.
            if (Random.Range(0, 2) == 1)
            {
                GetComponent<Animator>().SetTrigger("horizontal");
            }
            else
            {
                GetComponent<Animator>().SetTrigger("vertical");
            }
            yield return new WaitForSeconds(4f);
        }
    }
}
