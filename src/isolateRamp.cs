/*
 * When another script sets trigger, the next Update does one rebuild. It calls closeAll on each
 * object in rampBuilder's activeObj list and deactivates it. It then passes select to
 * RampRater.isolateRamp and resets rampIndex to 0. Clearing trigger keeps this to one run per
 * request.
 */
using UnityEngine;

public class isolateRamp : MonoBehaviour
{
    public int select;
    public bool trigger;

    private void Update()
    {
        if(trigger)
        {
            removeRamp();
            RampRater.isolateRamp(select);
            GetComponent<rampBuilder>().rampIndex = 0;
            trigger = false;
        }
    }

    void removeRamp()
    {
        foreach (GameObject g in GetComponent<rampBuilder>().activeObj)
        {
            g.GetComponent<rampList>().closeAll();
            g.SetActive(false);
        }
    }
}
