using UnityEngine;

public class lookatCamera : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // The object turns its forward axis toward the camera every frame, so it always faces the
        // viewer.
        transform.LookAt(controller.camera.transform.position);
    }
}
