using UnityEngine;

namespace Client.View
{
    public sealed partial class CharacterRagdoll2 : MonoBehaviour
    {
        [SerializeField] public Transform hipsForward;
        [SerializeField] public Transform[] blendBones;
        [SerializeField] public Transform[] blendPosition;

        [Space]
        [SerializeField] public bool startPuppetActive;

        [Header("Debug")]
        [SerializeField] public CharacterRagdoll2State state;

        private Quaternion[] _from;
        private Vector3[] _fromPosition;
        private Vector3 _rootFromPosition;
        private Vector3 _rootToPosition;
        private bool _isStandUp;
        private float  _time;

        /// <summary>
        /// Runs before any other script's Start, so the bone rotations are captured from the pose
        /// the prefab was authored in.
        /// </summary>
        private void Awake()
        {
            // blendBones must be assigned in the inspector; a null array throws here and the
            // rigidbodies are never switched off.
            SaveBonesRotate();
            // Starts with kinematic bones and an enabled animator, so the body stays animated
            // until a puppet call.
            SetRigidbodyActive(false);
        }

        private void Start()
        {
            if(startPuppetActive)
                SetStatePuppet();
        }

        private void LateUpdate()
        {
            // Runs every frame after animation, so the serialized state overrides whatever pose
            // the animator wrote this frame.
            ApplyState(state);
        }

        [ContextMenu("SetStateStandUp")]
        public void SetStateStandUp()
        {
            _isStandUp = true;

            SetRigidbodyActive(false);
        }

        public void SetStatePuppet()
        {
            _isStandUp = false;
            SetRigidbodyActive(true);
        }

        public void SetRigidbodyVelocity(Vector3 velocity)
        {
            // Looked up on every call, so the Rigidbody set always matches the current children.
            var rbBones = GetComponentsInChildren<Rigidbody>();
            for (var i = 0; i < rbBones.Length; i++)
                rbBones[i].velocity = velocity;
        }

        // Store the starting position and rotation of all the ragdoll bones so we can lerp them to new positions later
        private void SaveBonesRotate()
        {
            // Entries line up with blendBones by index; reassigning blendBones needs a new save
            // before the interpolation overloads use _from.
            _from = new Quaternion[blendBones.Length];
            for (var i = 0; i < blendBones.Length; i++)
                _from[i] = blendBones[i].localRotation;
        }

        /// <summary>
        /// Puts the saved pose on the bones: rotations on blendBones and positions on blendPosition,
        /// both local and matched by index. A missing state leaves the pose as it is.
        /// </summary>
        public void ApplyState(CharacterRagdoll2State state)
        {
            if (state == null)
                return;

            for (var i = 0; i < blendBones.Length; i++)
                blendBones[i].localRotation = state.rotations[i];
            for (var i = 0; i < blendPosition.Length; i++)
                blendPosition[i].localPosition = state.positions[i];
        }

        [ContextMenu("SaveDefaultState")]
        private void SaveDefaultState()
        {
            SaveBonesRotate();
        }

        public void SetRigidbodyActive(bool v)
        {
            var rbBones = GetComponentsInChildren<Rigidbody>();
            for (var i = 0; i < rbBones.Length; i++)
                rbBones[i].isKinematic = !v;

            var animator = GetComponentInChildren<Animator>();
            // Throws if no Animator exists under this object.
            animator.enabled = !v;
        }

        // Spherically interpolate from array of rotations to another array of rotations
        private static void Lerp(Transform[] bones, Quaternion[] from, Quaternion[] to, float time)
        {
            // from and to must be at least as long as bones.
            for (var i = 0; i < bones.Length; i++)
                bones[i].localRotation = Quaternion.Slerp(from[i], to[i], time);
        }

        // Linearly interpolate from array of positions to another array of positions
        private static void Lerp(Transform[] bones, Vector3[] from, Vector3[] to, float time)
        {
            for (var i = 0; i < bones.Length; i++)
                bones[i].localPosition = Vector3.Lerp(from[i], to[i], time);
        }
    }
}
