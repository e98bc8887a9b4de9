/*
 * Spawns the player marble 20 units below this object in Awake, so scene objects' Start methods
 * can read controller.player. The marble is held kinematic until the rampBuilder's rampIndex
 * passes 15. While the player lives, this object eases its x toward 50 units beyond the player's
 * x.
 */
using UnityEngine;

public class track : MonoBehaviour
{
    public GameObject marble;
    public GameObject player;
    public GameObject rampPool;
    public rampBuilder checkStageSet;

    bool setPlayer;

    void Awake()
    {
        Vector3 spawnPosition = new Vector3(transform.position.x, transform.position.y - 20, transform.position.z);
        player = Instantiate(marble, spawnPosition, marble.transform.rotation);
        controller.player = player;
        controller.player.GetComponent<Rigidbody>().isKinematic = true;
        controller.playerDead = false;
    }

    void Update()
    {
        if (!setPlayer)
        {
            if (checkStageSet.rampIndex > 15)
            {
                controller.player.GetComponent<Rigidbody>().isKinematic = false;
                setPlayer = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (!controller.playerDead)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x + 50, Time.deltaTime * 5), transform.position.y, transform.position.z);
        }
    }
}
