// Stand-in for Standard Assets' mouse look: the mouse axes turn the body (yaw) and the camera (pitch,
// clamped to -90..90 degrees).
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class bl_MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;

        private float m_Yaw;
        private float m_Pitch;

        public void Init(Transform character, Transform camera)
        {
            m_Yaw = character.localEulerAngles.y;
            m_Pitch = camera.localEulerAngles.x;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            m_Yaw += Input.GetAxis("Mouse X") * XSensitivity;
            m_Pitch = Mathf.Clamp(m_Pitch - Input.GetAxis("Mouse Y") * YSensitivity, -90f, 90f);

            Vector3 body = character.localEulerAngles;
            body.y = m_Yaw;
            character.localEulerAngles = body;

            Vector3 head = camera.localEulerAngles;
            head.x = m_Pitch;
            camera.localEulerAngles = head;
        }
    }
}
