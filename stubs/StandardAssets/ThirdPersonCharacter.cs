// Stand-in for Standard Assets' ThirdPersonCharacter: Move walks the body on the ground and turns it to face the move.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            move.y = 0f;
            transform.position += move * Time.deltaTime;
            if (move.x != 0f || move.z != 0f)
            {
                transform.eulerAngles = new Vector3(0f, Mathf.Atan2(move.x, move.z) * Mathf.Rad2Deg, 0f);
            }
        }
    }
}
