/*
 * Keeps this object at the player's position each frame while a player exists.
 */
using UnityEngine;

public class followPlayer : MonoBehaviour
{
    void Update()
    {
        if(controller.player)
        {
            transform.position = controller.player.transform.position;
        }
    }
}
