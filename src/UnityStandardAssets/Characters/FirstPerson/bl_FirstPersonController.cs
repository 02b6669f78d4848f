/*
 * Drives a CharacterController from axis input each physics step, handling gravity, jumping,
 * ground sticking, head bob and footstep, jump and landing sounds. Update turns the view, latches
 * the jump key and detects landing or walking off an edge. FixedUpdate then consumes that latched
 * state to build m_MoveDir, moves the controller, and advances the step cycle and camera bob.
 * m_MoveDir, m_Jump, m_Jumping and m_PreviouslyGrounded are shared between the two loops. The
 * audio volume follows the ON_VOLUME_CHANGED event, which is subscribed in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(AudioSource))]
    public class bl_FirstPersonController : MonoBehaviour,EventListener
    {
        /// <summary>
        /// Picks walk or run speed in GetInput. No code in this class assigns it at run time, so it
        /// keeps its serialized value.
        /// </summary>
        [SerializeField] private bool m_IsWalking;
        [SerializeField] private float m_WalkSpeed;
        [SerializeField] private float m_RunSpeed;
        /// <summary>
        /// Scales the speed term added to the step cycle and head bob while running. At 1 the full
        /// run speed counts; at 0 only the actual velocity counts.
        /// </summary>
        [SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
        [SerializeField] private float m_JumpSpeed;
        /// <summary>
        /// Downward speed applied on every grounded physics step, keeping the controller pressed
        /// onto slopes and steps so isGrounded stays true.
        /// </summary>
        [SerializeField] private float m_StickToGroundForce;
        [SerializeField] private float m_GravityMultiplier;
        [SerializeField] private bl_MouseLook m_MouseLook;
        [SerializeField] private bool m_UseFovKick;
        [SerializeField] private bl_FOVKick m_FovKick = new bl_FOVKick();
        [SerializeField] private bool m_UseHeadBob;
        [SerializeField] private bl_CurveControlledBob m_HeadBob = new bl_CurveControlledBob();
        [SerializeField] private bl_LerpControlledBob m_JumpBob = new bl_LerpControlledBob();
        [SerializeField] private float m_StepInterval;
        [SerializeField] private AudioClip[] m_FootstepSounds;    // an array of footstep sounds that will be randomly selected from.
        [SerializeField] private AudioClip m_JumpSound;           // the sound played when character leaves the ground.
        [SerializeField] private AudioClip m_LandSound;           // the sound played when character touches back on ground.


        private Camera m_Camera;
        /// <summary>
        /// Set in Update from the jump key and cleared only in FixedUpdate when a jump starts.
        /// </summary>
        private bool m_Jump;
        private float m_YRotation;
        private Vector2 m_Input;
        private Vector3 m_MoveDir = Vector3.zero;
        private CharacterController m_CharacterController;
        private CollisionFlags m_CollisionFlags;
        private bool m_PreviouslyGrounded;
        private Vector3 m_OriginalCameraPosition;
        private float m_StepCycle;
        private float m_NextStep;
        /// <summary>
        /// True from the start of a jump until landing, which lets Update tell a jump apart from
        /// walking off an edge.
        /// </summary>
        private bool m_Jumping;
        private AudioSource m_AudioSource;

        // Use this for initialization
        private void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = Camera.main;
            // Rest height that UpdateCameraPosition returns the camera's y to when it is not
            // bobbing.
            m_OriginalCameraPosition = m_Camera.transform.localPosition;
            m_FovKick.Setup(m_Camera);
            m_HeadBob.Setup(m_Camera, m_StepInterval);
            m_StepCycle = 0f;
            // m_StepCycle is 0 here, so m_NextStep is 0 and the first footstep plays as soon as
            // the cycle becomes positive.
            m_NextStep = m_StepCycle/2f;
            m_Jumping = false;
            m_AudioSource = GetComponent<AudioSource>();
			m_MouseLook.Init(transform , m_Camera.transform);
        }
        //subscribe to Events
        void OnEnable()
        {
            // OnEnable runs before Start, so the AudioSource is fetched here as well; otherwise
            // RegisterEvent would set the volume on an unassigned field.
            m_AudioSource = GetComponent<AudioSource>();
            RegisterEvent();
        }

        void OnDisable()
        {
            UnRegisterEvent();
        }

        public void RegisterEvent()
        {
            // Applies the current volume once before subscribing, so the source is correct even if
            // no change event ever fires.
            AudioSourcesVolume();
            EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("ON_VOLUME_CHANGED", AudioSourcesVolume);
        }

        void AudioSourcesVolume()
        {
            float v = AudioManager.instance.GetSourcesVolume();
            m_AudioSource.volume = v;
        }

        public void UnRegisterEvent()
        {
            // Called from OnDisable, so a disabled controller stops responding to volume changes.
            EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("ON_VOLUME_CHANGED", AudioSourcesVolume);
        }
        // Update is called once per frame
        private void Update()
        {
            RotateView();
            // the jump state needs to read here to make sure it is not missed
            if (!m_Jump)
            {
                // GetKeyDown is true for one frame only, and FixedUpdate may not run on that
                // frame. The flag stays set until a grounded FixedUpdate uses it, so a press made
                // in the air triggers a jump on the first grounded step.
                m_Jump = Input.GetKeyDown(KeyCode.Space);
            }

            // On landing, clears the fall speed that gravity built up and ends the jump state.
            if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
            {
                StartCoroutine(m_JumpBob.DoBobCycle());
                PlayLandingSound();
                m_MoveDir.y = 0f;
                m_Jumping = false;
            }
            // Walked off an edge without jumping: clears the -m_StickToGroundForce so the fall
            // starts from rest.
            if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
            {
                m_MoveDir.y = 0f;
            }

            m_PreviouslyGrounded = m_CharacterController.isGrounded;
        }


        private void PlayLandingSound()
        {
            m_AudioSource.clip = m_LandSound;
            m_AudioSource.Play();
            // Schedules the next footstep half a cycle unit after landing, so walking on resumes
            // its steps quickly.
            m_NextStep = m_StepCycle + .5f;
        }


        private void FixedUpdate()
        {
            float speed;
            GetInput(out speed);
            // always move along the camera forward as it is the direction that it being aimed at
            Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

            // get a normal for the surface that is being touched to move along it
            RaycastHit hitInfo;
            // Casts a sphere of the controller's radius down half its height to find the floor
            // normal under the player.
            Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                               m_CharacterController.height/2f);
            // Projecting onto the floor keeps movement along slopes. Normalizing sets the length
            // to 1, so any non-zero input moves at full speed, while zero input stays zero.
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

            m_MoveDir.x = desiredMove.x*speed;
            m_MoveDir.z = desiredMove.z*speed;


            if (m_CharacterController.isGrounded)
            {
                m_MoveDir.y = -m_StickToGroundForce;

                if (m_Jump)
                {
                    m_MoveDir.y = m_JumpSpeed;
                    PlayJumpSound();
                    m_Jump = false;
                    m_Jumping = true;
                }
            }
            else
            {
                // In the air, gravity accumulates into m_MoveDir. For example, gravity -9.81,
                // multiplier 2 and step 0.02 lower the vertical speed by about 0.39 per step.
                m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
            }
            // The returned flags are kept for OnControllerColliderHit.
            m_CollisionFlags = m_CharacterController.Move(m_MoveDir*Time.fixedDeltaTime);

            ProgressStepCycle(speed);
            UpdateCameraPosition(speed);
        }


        private void PlayJumpSound()
        {
            m_AudioSource.clip = m_JumpSound;
            m_AudioSource.Play();
        }


        private void ProgressStepCycle(float speed)
        {
            if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
            {
                // Example: velocity 5 and walk speed 5 while walking, with a 0.02 step, give (5 +
                // 5*1)*0.02 = 0.2 per step. With m_StepInterval 5, a footstep plays every 25
                // physics steps.
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
                             Time.fixedDeltaTime;
            }

            // Nothing plays until the cycle passes the scheduled step; each footstep then
            // schedules the next one m_StepInterval further on.
            if (!(m_StepCycle > m_NextStep))
            {
                return;
            }

            m_NextStep = m_StepCycle + m_StepInterval;
            PlayFootStepAudio();
        }


        private void PlayFootStepAudio()
        {
            if (!m_CharacterController.isGrounded)
            {
                return;
            }
            // pick & play a random footstep sound from the array,
            // excluding sound at index 0
            int n = Random.Range(1, m_FootstepSounds.Length);
            // The int overload of Random.Range excludes its upper bound, so n runs from 1 to
            // Length-1, and the array needs at least two clips.
            m_AudioSource.clip = m_FootstepSounds[n];
            m_AudioSource.PlayOneShot(m_AudioSource.clip);
            // move picked sound to index 0 so it's not picked next time
            m_FootstepSounds[n] = m_FootstepSounds[0];
            m_FootstepSounds[0] = m_AudioSource.clip;
        }


        private void UpdateCameraPosition(float speed)
        {
            if (!m_UseHeadBob)
            {
                return;
            }
            Vector3 newCameraPosition;
            if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
            {
                // While moving on the ground, the bob curve sets the camera position from the same
                // speed measure as the step cycle, and the jump bob offset then lowers y.
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                      (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
                newCameraPosition = m_Camera.transform.localPosition;
                newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
            }
            else
            {
                newCameraPosition = m_Camera.transform.localPosition;
                // Otherwise y goes back to the rest height, still lowered by any jump bob that is
                // in progress.
                newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
            }
            m_Camera.transform.localPosition = newCameraPosition;
        }


        private void GetInput(out float speed)
        {
            // input on controller
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            bool waswalking = m_IsWalking;

            // Speed depends only on m_IsWalking; the axis values set the direction only.
            speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
            m_Input = new Vector2(horizontal, vertical);

            // normalize input if it exceeds 1 in combined length:
            if (m_Input.sqrMagnitude > 1)
            {
                // Diagonal input such as (1,1) has a length of about 1.41 and is scaled back to
                // length 1.
                m_Input.Normalize();
            }

            // handle speed change to give an fov kick
            // only if the player is going to a run, is running and the fovkick is to be used
            if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0)
            {
                // Stops the running FOV kick before starting the opposite one. This also stops
                // every other coroutine on this component, including a jump bob cycle.
                StopAllCoroutines();
                StartCoroutine(m_IsWalking ? m_FovKick.FOVKickDown() : m_FovKick.FOVKickUp());
            }
        }

        private void RotateView()
        { 
			m_MouseLook.LookRotation (transform, m_Camera.transform);
        }


        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            // OnControllerColliderHit runs inside Move, before FixedUpdate stores the returned
            // flags, so m_CollisionFlags holds the previous step's result. The check below matches
            // only flags exactly equal to Below.
            Rigidbody body = hit.collider.attachedRigidbody;
            //dont move the rigidbody if the character is on top of it
            if (m_CollisionFlags == CollisionFlags.Below)
            {
                return;
            }

            if (body == null || body.isKinematic)
            {
                return;
            }
            // Pushes the body with an impulse of one tenth of the controller's velocity at the
            // contact point.
            body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
        }
    }
}
