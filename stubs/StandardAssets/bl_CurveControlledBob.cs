// Stand-in for Standard Assets' head bob: a sine sway of the camera that advances with walking speed.
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class bl_CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;

        private Vector3 m_OriginalCameraPosition;
        private float m_BobBaseInterval;
        private float m_Cycle;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            m_BobBaseInterval = bobBaseInterval;
            m_OriginalCameraPosition = camera.transform.localPosition;
        }

        // One step per interval: the camera dips once a step and sways sideways once in two.
        public Vector3 DoHeadBob(float speed)
        {
            m_Cycle += speed * Time.deltaTime / m_BobBaseInterval;
            float angle = m_Cycle * Mathf.PI;
            return m_OriginalCameraPosition +
                   new Vector3(Mathf.Sin(angle) * HorizontalBobRange, Mathf.Sin(2f * angle) * VerticalBobRange, 0f);
        }
    }
}
