/*
 * Drives an enemy that drops in, chases the player and jumps at them. Its first collision counts
 * as landing: it parents itself under the ramp pool and starts seeking, moving toward the player
 * each frame, and within 5 units it leaps once. Touching the player attaches it to the player,
 * sets controller.virus and schedules killMe, which spawns the breaker, clears the flag and
 * destroys the spider. It also dies after 30 seconds, or early when the player is nearby in one
 * animator state.
 */
using UnityEngine;

public class spiderController : MonoBehaviour
{
    public Animator self;
    bool haslanded;
    bool hasJump;
    bool hasClaw;
    bool seeking;
    public float speed;
    bool avoidanceChance;
    GameObject parentLanded;
    GameObject target;
    float destruct = 5;
    public GameObject spark;
    public GameObject breaker;

    void Start()
    {
        target = controller.player;
        parentLanded = controller.rampPool;
        Invoke("killMe", 30f);
    }

    void Update()
    {
        if (hasClaw)
        {
            // Once attached, the spider is re-pinned every frame 1.5 units above the player's
            // origin with no local rotation.
            transform.localPosition = new Vector3(0, 1.5f, 0);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        if (seeking)
        {
            // Before the move toward the player, local z is held within -8 to 8 and local y at or
            // above 0.5, both relative to the ramp pool.
            if (transform.localPosition.z < -8)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -8);
            }
            if (transform.localPosition.z > 8)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 8);
            }
            if (transform.localPosition.y < 0.5f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0.5f, transform.localPosition.z);
            }

            transform.position = Vector3.MoveTowards(gameObject.transform.position, target.transform.position, speed * Time.deltaTime);
            if (!hasJump)
            {

                transform.LookAt(controller.player.transform.position);
            }
        }
        if (!hasJump)
        {
            if (controller.playerDistance(gameObject) < 5)
            {
                GetComponent<Rigidbody>().AddForce(10, 25, 0, ForceMode.Impulse);
                self.SetTrigger("jump");
                hasJump = true;
                speed = 30f;
            }
        }

        if (!avoidanceChance)
        {
            // The constant is compared with the player's animator full path hash. When they match
            // within 10 units the spider is killed, and the flag keeps this from running again.
            if (controller.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash == 244205755)
            {
                if (controller.playerDistance(gameObject) < 10f)
                {
                    killMe();
                    avoidanceChance = true;
                }
            }
        }

    }

    void OnCollisionEnter(Collision c)
    {
        if (!haslanded)
        {
            GetComponent<AudioSource>().Play();
            self.SetTrigger("run");
            haslanded = true;
            transform.parent = parentLanded.transform;
            seeking = true;
        }
        if (c.gameObject.tag == "Player")
        {
            if (!hasClaw)
            {
                avoidanceChance = true;
                GetComponent<TrailRenderer>().enabled = false;
                spark.gameObject.SetActive(true);
                controller.virus = true;
                // Removing the Rigidbody takes the spider out of physics, so it simply follows the
                // player it is now parented to.
                Destroy(GetComponent<Rigidbody>());
                speed = 0;
                transform.parent = target.transform;
                self.SetTrigger("attack");
                hasClaw = true;
                seeking = false;
                Invoke("killMe", destruct);

            }
        }
    }

    void killMe()
    {
        Instantiate(breaker, transform.position, breaker.transform.rotation);
        controller.virus = false;
        Destroy(gameObject);
    }
}
