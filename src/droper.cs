/*
 * Spawner that follows the player. Every secondsCheck seconds, maybeDrop moves this object 40
 * ahead and 8 above the player with a random z offset, and may drop a power-up onto a platform
 * below. When enemyType > 0, Update spawns an enemy on a timer through botCreater and pickBot.
 * Bots and drones are instantiated up to the cap on "enemy"-tagged objects, while picks 3 and 4
 * only activate the single drone2 or sDrone object.
 */
using UnityEngine;
using System.Collections;

public class droper : MonoBehaviour {
	GameObject player;
	public GameObject[] drops;
	public float secondsCheck;
	public bool enablePU;
	GameObject dropsInsta;
	int rampNow=0;
	int previousPick = 0;
    int limit = 4;
	float botRate = 20;
	float botRateTime = 40;
	public int enemyType;
	public int dropType;
	public GameObject bot;
    public GameObject drone,sDrone, drone2;
	void Start () {
		// The first spawn comes botRate (20) s after Start. Each later interval is a random 15–25
		// s added to the previous scheduled time, not to the current time, for example 20, 38, 59.
		botRateTime=botRate+Time.time;
        // Starting previousPick at 2 means the first spawn is never a drone when more than one
        // type is allowed.
        previousPick = 2;
		StartCoroutine("maybeDrop");
	}
	
	void Update () {
        if (enemyType > 0)
        {
            botCreater();
        }
        player = controller.player;
	}
	void botCreater(){
		if(botRateTime < Time.time){
            botRateTime = Random.Range(botRate-5, botRate+5) + botRateTime;
			Debug.Log("bot created");
			pickBot();
		}
	}
	void pickBot(){
		// The integer Range excludes its upper bound, so the pick is 1..enemyType. It is redrawn
		// until it differs from the last pick, so with enemyType 2 bots and drones alternate.
		int randomPick = Random.Range(1,enemyType+1);
        while (enemyType > 1 && randomPick == previousPick)
        {
            randomPick = Random.Range(1, enemyType + 1);
        }
        Vector3 vect = new Vector3(controller.player.transform.position.x + 50, controller.player.transform.position.y + 10, controller.player.transform.position.z + Random.Range(-5f, 5f));
        switch (randomPick)
        {
            case 1:
                // The cap counts every "enemy"-tagged object in the scene, so all spawned enemies
                // that carry the tag share the limit of 4.
                if(GameObject.FindGameObjectsWithTag("enemy").Length < limit)
                Instantiate(bot, vect, bot.transform.rotation);
                else
                    Debug.Log("bot creation limit reached: " + GameObject.FindGameObjectsWithTag("enemy")[GameObject.FindGameObjectsWithTag("enemy").Length - 1].gameObject.name);
                break;
            case 2:
                if (GameObject.FindGameObjectsWithTag("enemy").Length < limit)
                    Instantiate(drone, vect, drone.transform.rotation);
                else
                    Debug.Log("bot creation limit reached: " + GameObject.FindGameObjectsWithTag("enemy").Length);
                break;
            // Picks 3 and 4 ignore the cap and do nothing if their object is already active;
            // previousPick is still updated.
            case 4:
                if (!sDrone.activeSelf)
                {
                    sDrone.SetActive(true);
                }
                break;
            case 3:
                if (!drone2.activeSelf)
                {
                    drone2.SetActive(true);
                }
                break;
            default:
                break;
        }
            previousPick = randomPick;
	}
	IEnumerator maybeDrop(){
		// The loop ends once controller.player no longer evaluates as true.
		while(controller.player){
			Debug.DrawRay(transform.position, Vector3.down, Color.green);
			transform.position=new Vector3(controller.player.transform.position.x+40,controller.player.transform.position.y+8,controller.player.transform.position.z+Random.Range(-5f,5f));
			RaycastHit hit;
			// An item drops only when a 100-unit ray down hits a platform, dropType > 0, enablePU
			// is on and a 40% roll succeeds. The index is 0..dropType-1, so dropType must not
			// exceed drops.Length.
			if(Physics.Raycast(transform.position,-Vector3.up,out hit,100) && dropType>0 && hit.collider.gameObject.tag=="platform" && enablePU && Random.value>0.6f){
				int randomDrop = Random.Range(0,dropType);
				dropsInsta = Instantiate(drops[randomDrop],transform.position,drops[randomDrop].transform.rotation);
			}
			yield return new WaitForSeconds(secondsCheck);
		}
	}
}
