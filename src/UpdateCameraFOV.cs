/*
 * Each frame after Update, copies the parent camera's field of view onto this camera.
 */
using UnityEngine;

public class UpdateCameraFOV : MonoBehaviour {
    public Camera m_ParentCamera;
    void LateUpdate()
    {
        if (m_ParentCamera && camera.fieldOfView != m_ParentCamera.fieldOfView)
            camera.fieldOfView = m_ParentCamera.fieldOfView;
    }
}
