/*
 * On each enable, tilts the spike randomly and places it at a random height: the upper half when
 * side is set, the lower half otherwise.
 */
using UnityEngine;

public class spikeController : MonoBehaviour
{
    public bool side;
    void OnEnable()
    {
        transform.localRotation = Quaternion.Euler(Random.Range(-25, 25), Random.Range(-25, 25), 0);
        if (side) {
            transform.localPosition = new Vector3(Random.Range(-4f, -1f), Random.Range(0f, 6.3f), 0);
        } else {
            transform.localPosition = new Vector3(Random.Range(-4f, -1f), Random.Range(-6.3f, 0f), 0);
        }
    }
}
