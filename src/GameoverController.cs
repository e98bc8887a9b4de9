/*
 * Drives the game-over screen: on start it hides gameplay objects, stops the Score script and
 * hands its final value to a counting display. Each frame it shows a high-score or new-score
 * banner based on the controllerStats flags and, once that banner's animation nearly finishes,
 * fires this object's "button" trigger; with neither flag set it fires the trigger right away.
 * When this object's own animation passes 90% and the counter has reached its target, it pauses
 * audio and time, then keeps the blur on and the listed objects hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameoverController : MonoBehaviour {

    public UnityStandardAssets.ImageEffects.BlurOptimized cameraBlur;

    public controllerStats highnew;
    public GameObject highScore;
    public GameObject newScore;
    bool checkedScore = false;
    public GameObject scoreList;
    public Score getScore;
    public Score disableScoreScript; //score script
    public smoothCounter setScore;
    public GameObject[] disable;
    public bool completed = false;
    bool delayButtonDisplay1;
    bool delayButtonDisplay2;

    void Start () {

       foreach (GameObject go in disable)      
       {
           go.SetActive(false);

       }
       disableScoreScript.enabled = false;
        // The counter animates toward setTo; completion in Update waits until currentNumber
        // reaches this value.
        setScore.setTo = getScore.actualScore;
        scoreList.SetActive(true);

    }

    void Update() {

        if (highnew.highScore)
        {
            //highest score
            highScore.SetActive(true);
            delayButtonDisplay1 = true;
        }else
        if (highnew.newScore)
        {
            //new score
            newScore.SetActive(true);
            delayButtonDisplay2 = true;
        }
        else
         //secondary score
         GetComponent<Animator>().SetTrigger("button");

        if (delayButtonDisplay1)
        {
            // Normalized time above 0.98 means the banner's layer-0 state is nearly done playing,
            // so the button appears only after the banner.
            if (highScore.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.98f)
            {
                GetComponent<Animator>().SetTrigger("button");
                delayButtonDisplay1 = false;
            }
        }

        if (delayButtonDisplay2)
        {
            if (newScore.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.98f)
            {
                GetComponent<Animator>().SetTrigger("button");
                delayButtonDisplay2 = false;
            }
        }

        if (!completed)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f
                && setScore.currentNumber >= setScore.setTo)
            {
                AudioListener.pause = true;
                Debug.Log("game ended");
                completed = true;
                Time.timeScale = 0;
            }
        }

        if (completed)
        {
            //camera transition
            cameraBlur.enabled = true;
            foreach (GameObject go in disable)
            {
                go.SetActive(false);
            }
        }
    }
}
