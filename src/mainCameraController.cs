/*
 * Setting isEnable turns on the camera's BlurOptimized effect on the next frame and clears the
 * flag. Nothing here turns it off.
 */
using UnityEngine;

public class mainCameraController : MonoBehaviour
{
    public bool isEnable;

    void Update()
    {
        if(isEnable)
        {
            GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
            isEnable = false;
        }
    }
}
