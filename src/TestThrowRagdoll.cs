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

        /// <summary>
        /// The first ragdoll is thrown on the first frame.
        /// </summary>
        private void Start()
        {
            _id = characterRagdolls.Length - 1;
            _time = float.MaxValue;
        }

        /// <summary>
        /// Runs once per rendered frame. Once the last throw has had its flight time, the next
        /// ragdoll in turn is put throwHeight above point1 as a puppet.
        /// </summary>
        private void Update()
        {
            _time += Time.deltaTime;
            if (_time < FlightTime())
                return;
            _time = 0;
            _id = (_id + 1) % characterRagdolls.Length;
            var ragdoll = characterRagdolls[_id];
            ragdoll.transform.position += point1.position + Vector3.up * throwHeight - ragdoll.rbBones[0].position;
            ragdoll.SetStatePuppet();
            rigidbodyy = ragdoll.rbBones[0];
            _isActive = true;
        }

        /// <summary>
        /// Runs on the fixed physics step, which is where Rigidbody forces belong. The throw flies
        /// at speed across and lands on point2 when its flight time is over.
        /// </summary>
        private void FixedUpdate()
        {
            if (!_isActive)
                return;
            _isActive = false;
            var flightTime = FlightTime();
            characterRagdolls[_id].SetRigidbodyVelocity((point2.position - rigidbodyy.position) / flightTime - Physics.gravity * flightTime / 2);
            rigidbodyy.angularVelocity = rigidbodyy.transform.right * throwTorque;
        }

        private float FlightTime()
        {
            var distance = point2.position - point1.position;
            distance.y = 0;
            return distance.magnitude / speed;
        }
    }
}
