// Stand-in for Standard Assets' landing bob: an offset that dips and comes back after a landing.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class bl_LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;

        private float m_Offset;

        public float Offset()
        {
            return m_Offset;
        }

        public IEnumerator DoBobCycle()
        {
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                // Waits one frame in this stub; Standard Assets' LerpControlledBob waits for the
                // next FixedUpdate.
                yield return null;
            }
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                yield return null;
            }
            m_Offset = 0f;
        }
    }
}
