/*
 * Shows the on or off graphics toggle to match the saved high-graphics setting. It forces the off
 * view whenever controller.controllercontroller.getPrivateGraphics() returns false. turnOn applies
 * and saves high graphics only when that same check passes, while turnOff always applies low
 * graphics and saves that choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class graphicButton : MonoBehaviour
{
    public GameObject graphicsOn;
    public GameObject graphicsOff;
    public ControllerGraphics ctrlgfx;
    public controllerStats getSettings;

    private void Start()
    {
        if (getSettings.getHighGraphics())
        {
            graphicsOn.SetActive(true);
            graphicsOff.SetActive(false);
        }
        else
        {
            graphicsOn.SetActive(false);
            graphicsOff.SetActive(true);
        }
        // This runs after the saved-setting branch, so it overrides a saved high setting.
        if(!controller.controllercontroller.getPrivateGraphics())
        {
            graphicsOn.SetActive(false);
            graphicsOff.SetActive(true);
        }
    }

    public void turnOn()
    {
        if (controller.controllercontroller.getPrivateGraphics())
        {
            ctrlgfx.setHigh();
            graphicsOn.SetActive(true);
            graphicsOff.SetActive(false);
            getSettings.setHighGraphics(true);
            Debug.Log("graphics set high");
        }
    }

    public void turnOff()
    {
        ctrlgfx.setLow();
        graphicsOn.SetActive(false);
        graphicsOff.SetActive(true);
        getSettings.setHighGraphics(false);
    }
}
