// Stand-in for Standard Assets' FOV kick: widens the camera's field of view when running, narrows it back.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class bl_FOVKick
    {
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;

        private Camera m_Camera;
        private float m_OriginalFov;

        public void Setup(Camera camera)
        {
            m_Camera = camera;
            m_OriginalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp()
        {
            return Kick(m_OriginalFov + FOVIncrease, TimeToIncrease);
        }

        public IEnumerator FOVKickDown()
        {
            return Kick(m_OriginalFov, TimeToDecrease);
        }

        private IEnumerator Kick(float target, float time)
        {
            float start = m_Camera.fieldOfView;
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                // The change is linear in this stub; Standard Assets' FOVKick shapes it with its
                // IncreaseCurve field.
                m_Camera.fieldOfView = Mathf.Lerp(start, target, t / time);
                yield return null;
            }
            m_Camera.fieldOfView = target;
        }
    }
}
