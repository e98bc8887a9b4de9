/*
 * From Start on, swaps the mesh's material between its starting material and triggerM every 0.1
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class marbleCore : MonoBehaviour
{
    public Material triggerM;
    private bool isOn;
    private Material baseM;

    private void Start()
    {
        baseM = GetComponent<MeshRenderer>( ).material;
        // isOn starts false, so the first tick assigns baseM and the next assigns triggerM, giving
        // a full blink cycle of 0.2 seconds.
        StartCoroutine("blink");
    }

    IEnumerator blink()
    {
        while (true)
        {
            if (isOn)
            {
                GetComponent<MeshRenderer>().material = triggerM;
                isOn = false;
            }
            else
            {
                GetComponent<MeshRenderer>().material = baseM;
                isOn = true;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
