// Stand-in for Paragon AI's BaseScript: the idle behaviour set by the SetIdleBehavioueType message.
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

        public IdleBehaviour idleBehaviour = IdleBehaviour.Stand;

        public void SetIdleBehavioueType(IdleBehaviour behaviour)
        {
            idleBehaviour = behaviour;
        }
    }
}
