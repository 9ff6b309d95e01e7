using System;
using UnityEngine;

namespace Client.View
{
    public sealed class CharacterRagdoll : MonoBehaviour
    {
        /// <summary>
        /// States
        /// </summary>
        public enum State
        {
            Puppet, StandUp, Animated
        }

        /// <summary>
        /// Components
        /// </summary>
        [SerializeField] public Animator animator;
        [SerializeField] public Transform hipsForward;
        [SerializeField] public Rigidbody[] rbBones;
        [SerializeField] public Transform[] blendBones;

        /// <summary>
        /// Configs
        /// </summary>
        [SerializeField] public float standUpDuration;

        /// <summary>
        /// State
        /// </summary>
        private State _state;
        private float _stateTime;
        private int _subState;

        private bool _isStateInit;
        private Vector3 _standUpOffset;
        private float _standUpAngleStart;
        private float _standUpAngleGoal;
        private Quaternion _standUpRotationStart;
        private Quaternion _standUpRotationEnd;
        private Quaternion[] _bonesRotate;

        private void Awake()
        {
            RuntimValidate();

            SaveBonesRotate();
            SetState(State.Puppet);
        }

        private void RuntimValidate()
        {
            if (animator == null)
                animator = GetComponentInChildren<Animator>();

            if (hipsForward == null)
                hipsForward = transform.Find("Rig/Hips/HipsForward");

            if (rbBones == null || rbBones.Length == 0)
                FindRigidbodyer();

            if (blendBones == null || blendBones.Length == 0)
                SetBlendBonesOfRigidbodies();
        }

        private void LateUpdate()
        {
            _stateTime += Time.deltaTime;

            switch (_state)
            {
                case State.Puppet:
                    if (!_isStateInit)
                    {
                        SetRigidbodyActive(true);
                        _isStateInit = true;
                    }
                    break;

                case State.StandUp:

#if UNITY_EDITOR
                    if (_bonesRotate == null)
                        SaveBonesRotate();
#endif

                    switch (_subState)
                    {
                        case 0:
                            var isLiesOnSpine = IsLiesOnSpine();
                            var hipsRotation = GetHipsRotation(isLiesOnSpine);

                            _standUpOffset = hipsForward.position - transform.position;
                            _standUpOffset.y = 0;

                            _standUpAngleStart = hipsRotation;
                            _standUpAngleGoal = (360 + hipsRotation) % 360;

                            _standUpRotationStart = transform.rotation;

                            var standUpDir = hipsForward.forward;
                            standUpDir.y = 0;
                            standUpDir.Normalize();

                            _standUpRotationEnd = Quaternion.LookRotation(standUpDir);

                            _subState = 1;
                            _stateTime = 0;
                            break;

                        case 1:

                            var d = _stateTime / standUpDuration;
                            transform.position = hipsForward.position - Quaternion.Slerp(Quaternion.Euler(0, _standUpAngleStart, 0), Quaternion.Euler(0, _standUpAngleGoal, 0), d) * _standUpOffset;

                            transform.rotation = Quaternion.Slerp(_standUpRotationStart, _standUpRotationEnd, d);
                            Lerp(blendBones, _bonesRotate, d);

                            if (_stateTime >= standUpDuration)
                                SetState(State.Animated);

                            break;
                    }
                    break;

                case State.Animated:
                    if (!_isStateInit)
                    {
                        SetRigidbodyActive(false);
                        _isStateInit = true;
                    }
                    break;
            }
        }

        private float GetHipsRotation(bool isLiesOnSpine)
        {
            return hipsForward.rotation.eulerAngles.z;
        }

        private bool IsLiesOnSpine()
        {
            var d = Quaternion.LookRotation(hipsForward.up).eulerAngles.x - 90;
            d = d > 180 ? d - 360 : d;

            return Math.Abs(d) >= 90;
        }

        private void SaveBonesRotate()
        {
            _bonesRotate = new Quaternion[blendBones.Length];

            for (var i = 0; i < blendBones.Length; i++)
                _bonesRotate[i] = blendBones[i].localRotation;
        }

        private void SetState(State state)
        {
            _isStateInit = false;
            _subState = 0;
            _stateTime = 0;
            _state = state;
        }

        [ContextMenu("SetStateStandUp")]
        public void SetStateStandUp()
            => SetState(State.StandUp);

        [ContextMenu("SetStatePuppet")]
        public void SetStatePuppet()
            => SetState(State.Puppet);

        [ContextMenu("SetStateAnimated")]
        public void SetStateAnimated()
            => SetState(State.Animated);

        [ContextMenu("FindRigidbodyer")]
        public void FindRigidbodyer()
            => rbBones = GetComponentsInChildren<Rigidbody>();

        [ContextMenu("SetBlendBonesOfRigidbodies")]
        public void SetBlendBonesOfRigidbodies()
        {
            blendBones = new Transform[rbBones.Length];
            for (var i = 0; i < rbBones.Length; i++)
                blendBones[i] = rbBones[i].transform;
        }

        public void SetRigidbodyActive(bool v)
        {
            for (var i = 0; i < rbBones.Length; i++)
                rbBones[i].isKinematic = !v;

            animator.enabled = !v;
        }

        public void SetRigidbodyVelocity(Vector3 velocity)
        {
            for (var i = 0; i < rbBones.Length; i++)
                rbBones[i].velocity = velocity;
        }

        public static void Lerp(Transform[] list, Quaternion[] rotate, float time)
        {
            for (var i = 0; i < list.Length; i++)
                list[i].localRotation = Quaternion.Slerp(list[i].localRotation, rotate[i], time);
        }
    }
}
