/*
 * Gives a wind zone a random sign and height when it starts or is re-enabled; while the player is
 * within 5 units it plays its sound once and pushes the player along z.
 */
using UnityEngine;

public class windController : MonoBehaviour {
    private bool init;
    private int direction;

    public ParticleSystem wind;
    private bool playedSound;
    private float windForce = 1.5f;
	void OnEnable () {
        // OnEnable runs before Start on first activation, so init makes Start do the first setup
        // and only later re-enables reroll here.
        if (init)
        {
            playedSound = false;
            // Integer Random.Range excludes 2, giving -1, 0 or 1; the loop rejects 0.
            direction = Random.Range(-1, 2);
            while (direction == 0)
            {
                direction = Random.Range(-1, 2);
            }

            transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-4.5f, 4.5f), transform.localPosition.z);
            // Particles match the push, e.g. direction -1 gives speed -30.
            wind.startSpeed = direction * 30;
        }
	}

    // Use this for initialization
    void Start () {
        playedSound = false;
        direction = Random.Range(-1, 2);
        while (direction == 0)
        {
            direction = Random.Range(-1, 2);
        }

        init = true;
        transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-4.5f, 4.5f), transform.localPosition.z);
        wind.startSpeed = direction * 30;
    }
	
	// Update is called once per frame
	void Update () {
        if (controller.playerDistance(gameObject) < 5 && controller.player.gameObject.tag == "Player")
        {
            if (!playedSound)
            {
                GetComponent<AudioSource>().Play();
                playedSound = true;
            }

            if (controller.player)
            {
                // An impulse is added every frame in range, so the push grows the longer the
                // player stays.
                controller.player.GetComponent<Rigidbody>().AddForce(0, 0, windForce * direction, ForceMode.Impulse);
            }
        }
	}
}
