using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (NavMeshAgent))]
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class AICharacterControl : MonoBehaviour
    {
        public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target;                                    // target to aim for
        public Text DBGUI;

        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

	        // The agent's position stays on the body; ThirdPersonCharacter turns the body and moves
	        // it from desiredVelocity.
	        agent.updateRotation = false;
	        agent.updatePosition = true;
        }


        private void Update()
        {
            if (!agent.enabled)
            {
                       // A disabled agent or a missing target still gets a zero move, so the
                       // character keeps updating without moving.
                       character.Move(Vector3.zero, false, false);
                return;
            }
            if (target != null)
            {
                // Set again each frame so a moving target is followed.
                agent.SetDestination(target.position);
                character.Move(agent.desiredVelocity, false, false);

            }
            else
            {
                // We still need to call the character's move function, but we send zeroed out parameters.
                character.Move(Vector3.zero, false, false);
            }
         
        }


        public void SetTarget(Transform _target)
        {
            target = _target;
        }
    }
}
