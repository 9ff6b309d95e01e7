// Stand-in for UnityEngine.AI's NavMeshAgent (Unity is not on this machine): with no navmesh here, the agent walks straight to its destination at Unity's default speed and turns to face where it goes.
using System;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        private const float Speed = 3.5f, AngularSpeed = 120f;
        private Vector3 _destination;

        public bool hasPath { get; private set; }

        public bool isOnNavMesh => isActiveAndEnabled;

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            _destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        /// <summary>
        /// Warp always moves the transform and returns true here, unlike Unity, whose Warp returns
        /// false when no navmesh lies near the new position.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        private void Update()
        {
            var dt = Time.deltaTime;
            if (!hasPath || dt <= 0f)
            {
                return;
            }
            var position = transform.position;
            var to = _destination - position;
            var distance = to.magnitude;
            if (distance < 1e-4f)
            {
                hasPath = false;
                return;
            }
            var direction = to / distance;
            transform.position = position + direction * Math.Min(Speed * dt, distance);
            var flat = new Vector3(direction.x, 0f, direction.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), AngularSpeed * dt);
            }
        }
    }
}
