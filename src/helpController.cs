/*
 * Drives a help screen that next() steps through. Entries below RampRater.rampType ask isolateRamp
 * to show that single ramp. Once the anime Animator's "hidden" bool is false again, Update writes
 * RampRater's name and info for it. Later entries describe enemies and pickups: Update writes
 * their text and starts the fader. When the fader's "titleFade" state on layer 1 is almost
 * finished, the shown example objects are swapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpController : MonoBehaviour
{
    public Text name;
    public Text info;
    private string enemyTitle;
    private string enemyInfo;
    private bool enemyHasSwitched;
    private GameObject enemyEnable;
    private GameObject enemyEnable2;
    private bool hasTwo;
    public Animator anime;
    public Animator fader;
    public GameObject faderGO;
    private int select;
    private bool trigger;
    public isolateRamp rampPool;
    private bool displayFlat;

    public GameObject bot;
    public GameObject drone;
    public GameObject drone2;
    public GameObject sdrone;
    public GameObject powerup;
    public GameObject spiders;

    /// <summary>
    /// Each enable hides every example object and rearms the swap so an example can appear again.
    /// </summary>
    private void OnEnable() {
        enemyDisable( );
        enemyHasSwitched = false;
    }

    void Start()
    {
        displayFlat = false;
        trigger = false;
        select = 0;
    }

    void Update()
    {
        if (trigger)
        {
            // next() has already incremented select, so select-1 is the ramp index it just sent to
            // rampPool.
            if (!anime.GetBool("hidden")&&displayFlat==false)
            {
                name.text = RampRater.getName(select-1);
                info.text = RampRater.getInfo(select-1);
                trigger = false;
            }
            if (!anime.GetBool("hidden") && displayFlat == true) {
                name.text = enemyTitle;
                info.text = enemyInfo;
                trigger = false;
                faderGO.SetActive( true );
                fader.SetTrigger("fadeInOut");
            }
        }

        // enemyHasSwitched makes this swap happen once per next() call rather than on every frame
        // after the fade ends.
        if (faderGO.activeSelf && enemyHasSwitched==false) {
            if (fader.GetCurrentAnimatorStateInfo( 1 ).IsName("titleFade")) {
                // Near the end of the fade (normalizedTime above 0.99), all examples are hidden
                // and only the chosen one, or two when hasTwo is set, are shown.
                if (fader.GetCurrentAnimatorStateInfo( 1 ).normalizedTime > 0.99f) {
                    Debug.Log("switch enemy");
                    enemyDisable( );
                    enemyEnable.SetActive( true );
                    if (hasTwo) {
                        enemyEnable2.SetActive( true );
                    }
                    enemyHasSwitched = true;
                }
            }
        }
    }

    public void next()
    {
        int number = 5;
        Debug.Log(select);
        // Ramp entries hand the index to rampPool, which isolates that ramp on its next Update.
        if (select<=RampRater.rampType-1)
        {
            Debug.Log("NOT special");
            anime.SetTrigger("trigger");
            anime.SetBool("hidden", true);
            rampPool.select = select;
            trigger = true;
            rampPool.trigger = true;
        }
        if (select > RampRater.rampType - 1)
        {
            Debug.Log("special");
            anime.SetTrigger("trigger");
            anime.SetBool("hidden", true);
            // The entries are matched by the literal selects 14 to 18. For example, with rampType
            // 14 these five selects show the five entries, and the call with select 19 wraps.
            if (select == 14) {
                enemyTitle = "Bot";
                enemyInfo = "This enemy will shoot you with rockets. They will hover around you, and can only be shot down by activating the frigate.";
                enemyEnable = bot;
            }
            if (select == 15) {
                enemyTitle = "Drone";
                enemyInfo = "This enemy will shoot you with a stream of bullets. They move by teleporting, and can only be shot down by activating the frigate.";
                enemyEnable = drone;
            }
            if (select == 16) {
                enemyTitle = "EMP Markers";
                enemyInfo = "EMP Markers will attempt to target you. Move away from the EMP targeting zone. Getting hit by an EMP blast will temporally disable your controls.";
                enemyEnable = drone2;
            }
            if (select == 17) {
                // hasTwo is set only by entries 17 and 18, so entries 14 to 16 rely on it still
                // being false from the field default or from entry 18.
                hasTwo = true;
                enemyTitle = "Spider Virus";
                enemyInfo = "This vehicle will release a robotic spider onto the platform. If you get infected, your controller will become inverted. You can avoid getting infected by jumping right before the spider latches.";
                enemyEnable = sdrone;
                enemyEnable2 = spiders;
            }
            if (select == 18) {
                hasTwo = false;
                enemyTitle = "Pickups";
                enemyInfo = "RED: shrinks the platform, avoid picking them up. BLUE: speeds you up, but be careful. GREEN: Activates platform barriers. WHITE: You will become invisible to most obstacles. Bright pickups are beneficial.";
                enemyEnable = powerup;
            }
            // On the first special entry, ramp 0 is isolated once as a backdrop and displayFlat
            // stays true for the rest of the special entries.
            if (!displayFlat) {
                rampPool.select = 0;
                rampPool.trigger = true;
                displayFlat = true;
            }
            // On wrapping, select becomes 0 and the increment below makes it 1. Because
            // displayFlat is false again, Update then shows ramp 0's text, and ramp 0 is already
            // the isolated one.
            if (select > RampRater.rampType + number - 1)
            {
                Debug.Log("restart help");
                select = 0;
                displayFlat = false;
                enemyDisable( );
            }
            // Rearms the example swap and the text update for the entry just chosen.
            enemyHasSwitched = false;
            trigger = true;
        }
        select++;
    }

    /// <summary>
    /// Hides every example object. It is used before showing a new one and when the help screen
    /// resets.
    /// </summary>
    private void enemyDisable() {
        bot.SetActive( false );
        drone.SetActive( false );
        drone2.SetActive( false );
        sdrone.SetActive( false );
        powerup.SetActive( false );
        spiders.SetActive( false );
    }
}
