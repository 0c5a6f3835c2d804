/*
 * Publishes this camera's camera-to-world matrix to all shaders after each frame's updates.
 */
using UnityEngine;

public class CameraToWorld : MonoBehaviour
{
    private void LateUpdate ()
    {
        Shader.SetGlobalMatrix ("_Camera2World", this.GetComponent <Camera> ().cameraToWorldMatrix);
    }
}
