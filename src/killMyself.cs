/*
 * After delay seconds (5 by default) from Start, spawns spark at this position with spark's own
 * rotation, then destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class killMyself : MonoBehaviour
{
    public GameObject spark;
    public float delay = 5;

    private void Start()
    {
        StartCoroutine("dieNow");
    }

    IEnumerator dieNow()
    {
        yield return new WaitForSeconds(delay);
        Instantiate(spark, transform.position, spark.transform.rotation);
        Destroy(gameObject);
    }
}
