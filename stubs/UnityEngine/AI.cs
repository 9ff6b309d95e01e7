// Stand-in for UnityEngine.AI's NavMeshAgent (Unity is not on this machine): with no navmesh here, the agent walks straight to its destination at its speed and turns to face where it goes.
using System;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        private Vector3 _destination;

        public float speed { get; set; } = 3.5f;

        public float angularSpeed { get; set; } = 120f;

        public float stoppingDistance { get; set; }

        public bool isStopped { get; set; }

        public bool updateRotation { get; set; } = true;

        public bool hasPath { get; private set; }

        public Vector3 velocity { get; set; }

        public bool isOnNavMesh => isActiveAndEnabled;

        public Vector3 destination
        {
            get => _destination;
            set => SetDestination(value);
        }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, _destination) : 0f;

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

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        private void Update()
        {
            var dt = Time.deltaTime;
            if (!hasPath || isStopped || dt <= 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            var position = transform.position;
            var to = _destination - position;
            var distance = to.magnitude;
            if (distance < 1e-4f)
            {
                hasPath = false;
            }
            if (distance <= Math.Max(stoppingDistance, 1e-4f))
            {
                velocity = Vector3.zero;
                return;
            }
            var direction = to / distance;
            var step = Math.Min(speed * dt, distance - stoppingDistance);
            transform.position = position + direction * step;
            velocity = direction * (step / dt);
            var flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
            }
        }
    }
}
