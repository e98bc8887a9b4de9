/*
 * Tracks and shows the running score. Start chooses the starting value from checkpoint state and
 * may launch scoreJump to count up to a checkpoint; party mode starts at 9975. Update adds one
 * point each frame the rampBuilder's ramp index changes while the player is alive, and turns on
 * the game-over object once the player is dead. A second coroutine copies the ship's door state to
 * the score bar once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
    public GameObject gameover;
    public GameObject score;
    public Animator scoreBar;
    public Animator shipReference;
    public controllerStats referenceStats;
    public int scoreOffset;
    public int actualScore;
    public int scoreChecker;
    public rampBuilder rampBuilder;

    void Start () {

        actualScore = 0 ;

        if ((!controller.enableCheckpoint && referenceStats.getPartCheckPoint() < 10) )
        {
            actualScore = actualScore - scoreOffset;
        }
        else
        {
            Debug.Log("checkpoint is not active");
            // Starts 50 below the checkpoint so scoreJump counts up visibly, e.g. checkpoint 120
            // starts at 70 and climbs back to 120.
            actualScore = referenceStats.getPartCheckPoint() - 50;
            StartCoroutine("scoreJump", referenceStats.getPartCheckPoint());
        }

        StartCoroutine("fadeScoreShip");
        score.GetComponent<Text>().text = string.Empty;
		
		if ((!controller.partyMode 
            && controller.enableCheckpoint && referenceStats.getCheckPoint() > 40))
        {
           
           
                actualScore = 0;//reset
                Debug.Log("jumpping score");
                actualScore = referenceStats.getCheckPoint() - 50;
                StartCoroutine("scoreJump", referenceStats.getCheckPoint());
            
        }
        if (controller.partyMode)
        {
            actualScore = 9975;
        }
    }
	
     private void Update()
    {
        if (controller.playerDead)
        {
            gameover.SetActive(true);
        }

        if (rampBuilder.rampIndex != scoreChecker && !controller.playerDead)
        {
            actualScore += 1;
        }
        scoreChecker = rampBuilder.rampIndex;

        // Non-positive scores show nothing, so a start of minus scoreOffset stays hidden until
        // enough ramps pass. In party mode text appears only above 10000, that is 26 ramps after
        // 9975.
        if (actualScore > 0 && !controller.partyMode)
            score.GetComponent<Text>().text = actualScore.ToString();
        else if (actualScore > 10000)
            score.GetComponent<Text>().text = actualScore.ToString();
        
    }

    IEnumerator scoreJump(int jumpTo)
    {
        while (true)
        {
            actualScore += 1;
            if (actualScore >= jumpTo)//ramp index
            {
                StopCoroutine("scoreJump");
            }
            // Waiting one frame's delta adds roughly one point per frame.
            yield return new WaitForSeconds(Time.deltaTime);
        }

    }

    IEnumerator fadeScoreShip()
    {
        while (true)
        {
            if (shipReference.gameObject.activeSelf)
            {
                scoreBar.SetBool("reduced", shipReference.GetBool("doorOpenNow"));
            }
            yield return new WaitForSeconds(1);

        }
    }
}
