/*
 * On enable, shows the target marker and hides the EMP. Each physics step it eases toward the
 * player, then shifts its local x by 0.2 and holds its local height at 1.25.
 */
using UnityEngine;

public class targeterController : MonoBehaviour
{
    public float trackingSpeed;
    public GameObject target;
    public GameObject EMP;

    void OnEnable()
    {
        target.SetActive(true);
        EMP.SetActive(false);
    }

    void FixedUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, controller.player.transform.position, (Time.deltaTime * trackingSpeed));
        transform.localPosition = new Vector3(transform.localPosition.x + 0.2f, 1.25f, transform.localPosition.z);
    }


}
