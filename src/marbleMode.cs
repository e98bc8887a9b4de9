/*
 * Sets the player marble's look from game state each frame and runs its timed disabled sequence.
 * Update picks mode 3 while controller.virus is set, mode 1 at night and mode 0 otherwise, but it
 * leaves mode 2 alone unless virus is set. Body slots are changed by copying sharedMaterials,
 * replacing entries and assigning the array back. Slot 1 holds the body, slot 2 the white light,
 * and slots 0 and 3 the red parts. blinkStart runs alongside and animates slots 0 and 3; disabled
 * pauses it and restarts it at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class marbleMode : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from controller.camera. disabled and blurSome switch it on and off.
    /// </summary>
    private UnityStandardAssets.ImageEffects.BlurOptimized virusBlur;
    public int mode;                // what mode is this in?
    public bool LightsOn;           // is the red light on a robot marble supposed to be flashing?
    public bool redFlash;           // should the back of the robot be flashing red?
    public GameObject lights;       // the animation lights for this gameobject
    public GameObject matBody;      // the marble robot's body
    public GameObject core;         // the core in the middle of the marble robot
    // different materials
    public Material virusOn;
    public Material whiteLightOn;
    public Material whiteLightOff;  // core too
    public Material redLightOn;
    public Material redLightOff;
    public Material grayBody;
    public Material darkBody;
    public Material redbodyOn;
    public Material redBodyoff;
    public Material orangeStreak;
    public Material coreNight;
    public Material coreDay;

    private bool isOn;              // toggle for light
    private bool isOn2;             // ^^^^^^^^^^ for red flash
    private float delay = 0.2f;     // delay before turning red light on or off
    private float offset;           // used for changing the tron streaks
    private Material tronM;         // streak material
    private bool cor;               // is the disabled method running?
    private Material[] getMaterials;   // used to maintain the render settings on different parts of the model

    /// <summary>
    /// virusBlur is fetched here, so controller.camera must exist by the time Start runs.
    /// </summary>
    private void Start()
    {
        // get the virus camera blur effect
        virusBlur = controller.camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        // get the core material
        coreDay = core.GetComponent<MeshRenderer>().material;
        // tronM refers to the orangeStreak asset itself, so tron() scrolls that material for every
        // renderer using it.
        tronM = orangeStreak;
        StartCoroutine("blinkStart");
        // Update recomputes mode every frame, so this only matters until the first Update.
        mode = 0; // mode is set to default on start
    }

    void Update()
    {
        // virus wins even over mode 2. Otherwise mode 2 stays until disabled() sets it back to 0;
        // for example, at night with mode 2 the mode remains 2.
        if(controller.virus)
        {
            mode = 3;
        }
        else if (controller.isNight&&mode!=2)
        {
            mode = 1;
        }
        else if (mode != 2)
        {
            mode = 0;
        }
        switch (mode)
        {
            // Night: lights are shown, slot 2 gets whiteLightOn, slot 1 gets darkBody and the core
            // gets coreNight.
            case 1:
                tron();
                lights.gameObject.SetActive(true);
                // sharedMaterials gives the assigned materials without copying them; edits must be
                // assigned back to take effect.
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[2] = whiteLightOn;
                getMaterials[1] = darkBody;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                core.GetComponent<MeshRenderer>().material = coreNight;
                break;
            case 2:
                // cor keeps the sequence from being started again on every frame of mode 2.
                // Stopping blinkStart keeps it from overwriting slots 0 and 3 while the sequence
                // runs.
                if (!cor)
                {
                    StartCoroutine("disabled");
                    StopCoroutine("blinkStart");
                }
                break;
            // Virus: like night but with virusOn in slot 1, the white light off and the day core.
            case 3:
                tron();
                StartCoroutine("blurSome");
                lights.gameObject.SetActive(true);
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[2] = whiteLightOff;
                getMaterials[1] = virusOn;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                core.GetComponent<MeshRenderer>().material = coreDay;
                break;
            // Update never sets mode 4 itself; in that mode materials are left as they are.
            case 4:
                break;
            // Day, the default: the lights object is hidden, slot 1 is grayBody, the white light
            // is off and the core uses coreDay.
            default:
                tron();
                lights.gameObject.SetActive(false);
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[2] = whiteLightOff;
                getMaterials[1] = grayBody;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                core.GetComponent<MeshRenderer>().material = coreDay;
                break;
        }
    }

    /// <summary>
    /// Runs in 0.1 second ticks. Tick 0 hides the stop and jump buttons, disables ramp rotation and
    /// rollBall, and darkens every slot and the core. Ticks 1 to 6 alternate slots 0 and 3 between
    /// redbodyOn and redLightOff. The blur turns on at 2 and 6, and electricDamage(true) is called
    /// at 2, 4 and 6. The blur turns off at 3 and 10. At tick 32, about 3.2 seconds in, controls
    /// come back.
    /// </summary>
    IEnumerator disabled()
    {
        int time = 0;
        cor = true;
        while (true)
        {
            if (time == 0)
            {
                controller.stopButton.SetActive(false);
                controller.jumpButton.SetActive(false);
                lights.gameObject.SetActive(false);
                controller.rampPool.GetComponent<rotateRamp>().enabled = false;
                GetComponent<rollBall>().enabled = false;
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[1] = whiteLightOff;
                getMaterials[2] = whiteLightOff;
                getMaterials[3] = redLightOff;
                getMaterials[0] = redLightOff;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                core.GetComponent<MeshRenderer>().material = whiteLightOff;
            }
            if (time == 1)
            {
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redbodyOn;
                getMaterials[0] = redbodyOn;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 2)
            {
                virusBlur.enabled = true;
                GetComponent<damangeFX>().electricDamage(true);
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redLightOff;
                getMaterials[0] = redLightOff;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 3)
            {
                virusBlur.enabled = false;
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redbodyOn;
                getMaterials[0] = redbodyOn;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 4)
            {
                GetComponent<damangeFX>().electricDamage(true);
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redLightOff;
                getMaterials[0] = redLightOff;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 5)
            {
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redbodyOn;
                getMaterials[0] = redbodyOn;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 6)
            {
                virusBlur.enabled = true;
                GetComponent<damangeFX>().electricDamage(true);
                getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
                getMaterials[3] = redLightOff;
                getMaterials[0] = redLightOff;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            if (time == 10)
            {
                virusBlur.enabled = false;
            }
            // The restore undoes the tick 0 changes, restarts blinkStart and returns mode to 0 so
            // Update resumes the normal looks.
            if (time == 32)
            {
                controller.stopButton.SetActive(true);
                controller.jumpButton.SetActive(true);
                controller.rampPool.GetComponent<rotateRamp>().enabled = true;
                GetComponent<rollBall>().enabled = true;
                StartCoroutine("blinkStart");
                mode = 0;
                // The name-based stop ends this routine at its next yield. cor is cleared so a
                // later mode 2 can start the sequence again.
                StopCoroutine("disabled");
                cor = false;
                time = 0;
            }
            time++;
            yield return new WaitForSeconds(0.1f);
        }
    }

     /// <summary>
     /// offset grows by 0.6 per second and wraps to 0 once past 0.6. At 60 frames per second that
     /// is 0.01 per frame, so it wraps after about 61 frames, roughly one second.
     /// </summary>
     void tron()
    {
        offset += Time.deltaTime * 0.6f;
        tronM.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        if (offset>0.6f)
        {
            offset = 0;
        }
    }

    /// <summary>
    /// Every delay seconds (0.2), slot 3 toggles between redLightOff and redLightOn while LightsOn
    /// is set. Slot 0 toggles between redbodyOn and redBodyoff while redFlash is set, and is
    /// otherwise set to orangeStreak on every tick.
    /// </summary>
    IEnumerator blinkStart()
    {
        while (true)
        {
            // The assigned materials are read each tick, so any slot this routine does not set keeps
            // what the mode code wrote.
            getMaterials = matBody.GetComponent<MeshRenderer>().sharedMaterials;
            if (LightsOn)
            {
                if (isOn)
                {
                    getMaterials[3] = redLightOff;
                    matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                    isOn = false;
                }
                else
                {
                    getMaterials[3] = redLightOn;
                    matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                    isOn = true;
                }
            }
            if (redFlash)
            {
                if (!isOn2)
                {
                    getMaterials[0] = redbodyOn;
                    matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                    isOn2 = true;
                }
                else
                {
                    getMaterials[0] = redBodyoff;
                    matBody.GetComponent<MeshRenderer>().materials = getMaterials;
                    isOn2 = false;
                }
            }
            else
            {
                getMaterials[0] = orangeStreak;
                matBody.GetComponent<MeshRenderer>().materials = getMaterials;
            }
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Shows the camera blur for 2 seconds, then turns it off.
    /// </summary>
    IEnumerator blurSome()
    {
        virusBlur.enabled = true;
        yield return new WaitForSeconds(2);
        virusBlur.enabled = false;
    }
}
