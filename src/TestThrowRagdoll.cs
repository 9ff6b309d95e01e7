using Client.View;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// A scene MonoBehaviour with inspector fields for throwing the listed ragdolls between two
    /// points.
    /// </summary>
    public class TestThrowRagdoll : MonoBehaviour
    {
        public float speed;
        public Rigidbody rigidbodyy;
        public Transform point1, point2;
        public CharacterRagdoll[] characterRagdolls;
        public float throwHeight;
        public float throwTorque;
        private float _time;
        private bool _isActive;
        private int _id;

        private void Start()
        {
        }

        /// <summary>
        /// Runs once per rendered frame.
        /// </summary>
        private void Update()
        {
        }

        /// <summary>
        /// Runs on the fixed physics step, which is where Rigidbody forces belong.
        /// </summary>
        private void FixedUpdate()
        {
        }
    }
}
