/*
 * Each frame sets material's emission colour from two ping-pongs over time, red in 0 to 1.436 and
 * green in 0 to 0.444. It also scrolls gradM's main texture left by one unit per second, resetting
 * once the offset reaches -2.
 */
using UnityEngine;

public class materialPulsade : MonoBehaviour
{
    public Material material;
    public Material gradM;
    public string parameter;
    float offset;

    void Update()
    {
        material.SetColor("_EmissionColor", new Vector4(Mathf.PingPong(Time.time + 0.1f, 1.436f), Mathf.PingPong(Time.time + 0.05f, 0.444f), 0, 1));
        offset -= Time.deltaTime * 1.0f;
        gradM.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        if(offset<=-2)
        {
            offset = 0;
        }
    }



}
