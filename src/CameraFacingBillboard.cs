using UnityEngine;

// Makes this object always face the camera.
public class CameraFacingBillboard : MonoBehaviour
{
    public Camera m_Camera;

    void LateUpdate()
    {
        // Aligns forward and up with the camera's rotation rather than its position, so billboards
        // stay parallel to the screen.
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
    }
}
