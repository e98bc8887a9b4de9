/*
 * Shows musicOn or musicOff at start to match controllerStats.getMusic(). turnOn and turnOff swap
 * the two objects and save the choice through setMusic.
 */
using UnityEngine;
using UnityEngine.UI;

public class musicButtonController : MonoBehaviour
{
    public GameObject musicOn;
    public GameObject musicOff;
    public controllerStats getSettings;

    private void Start()
    {
        if (getSettings.getMusic())
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
        else
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }
    }

    public void turnOn()
    {
        musicOn.SetActive(true);
        musicOff.SetActive(false);
        getSettings.setMusic(true);
        Debug.Log("set music on");
    }

    public void turnOff()
    {
        musicOn.SetActive(false);
        musicOff.SetActive(true);
        getSettings.setMusic(false);
    }
}
