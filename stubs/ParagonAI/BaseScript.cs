// Stand-in for Paragon AI's BaseScript: receives the SetIdleBehavioueType message; nothing here acts on it.
using UnityEngine;

namespace ParagonAI
{
    public class BaseScript : MonoBehaviour
    {
        public enum IdleBehaviour
        {
            Stand,
            Wander,
        }

        public void SetIdleBehavioueType(IdleBehaviour behaviour)
        {
        }
    }
}
