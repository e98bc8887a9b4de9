/*
 * Slows the ball with a backward force along x, showing a particle effect and blocking
 * acceleration while braking. Braking comes from the static controller.ballslow flag, set through
 * slowDown and unslowdown, or from an automatic speed cap. Each frame either brakes or releases,
 * and release restores acceleration and clears the animator's jumpHold.
 */
using UnityEngine;

public class ballstop : MonoBehaviour {

    public ParticleSystem slowPS;
    public float decelerate;

    ParticleSystem.EmissionModule em;

    bool applyBreaks;

	// Use this for initialization
	void Start () {

        em = slowPS.emission;
        em.enabled = false;
        
    }
	
	// Update is called once per frame
	void Update () {

        if (controller.ballslow || applyBreaks)
            slowing();
        else
            unslowing();

        // Speed cap with hysteresis: braking latches above 85 and releases only below 50, so a
        // ball at 90 keeps braking at 70 and frees at 49.
        if(GetComponent<rollBall>().cSpeed > 85 && !applyBreaks)
        {
            //prevent the ball from gettigng too fast
           
            GetComponent<Rigidbody>().AddForce(-decelerate * Time.deltaTime, 0,0);
            em.enabled = true;
            GetComponent<rollBall>().acceleratable = false;

            GetComponent<Animator>().SetBool("jumpHold", true);
            GetComponent<Animator>().SetBool("morning", controller.isNight ? false: true);
            applyBreaks = true;
        }

        if (GetComponent<rollBall>().cSpeed < 50 && applyBreaks)
        {

            //disable state 
            unslowing();

            applyBreaks = false;


        }

    }

    public void slowDown() {
        controller.ballslow = true;
        slowing();
    }
    public void unslowdown() {
        controller.ballslow = false;
    }

    public void slowing() {

        // Below speed 10 no force or effect is applied, even while slowing is requested.
        if (GetComponent<rollBall>().cSpeed > 10)
        {
            GetComponent<Rigidbody>().AddForce(-decelerate * Time.deltaTime, 0, 0);
            em.enabled = true;
            GetComponent<rollBall>().acceleratable = false;

            GetComponent<Animator>().SetBool("jumpHold", true);
            GetComponent<Animator>().SetBool("morning", controller.isNight ? false : true);

        }

    }

    public void unslowing() {
        em.enabled = false;
        GetComponent<rollBall>().acceleratable = true;

        GetComponent<Animator>().SetBool("jumpHold", false);
    }
}
