/*
 * Describes a character's fall: a step counter, a rigidbody with its starting force, transforms
 * for the body and bones with end rotations, an end sphere, a getting-up flag and X-range values.
 * Init sets only startForce, and other code fills the rest.
 */
using UnityEngine;

namespace Client.Components
{
    public struct CharacterFall
    {
        public int          subState;
        public Rigidbody  ballBody;
        public Vector3 startForce;

        public Transform transform;
        public Transform body;
        public Transform endRotationBone;
        public Transform[] bones;
        public Quaternion endRotation;
        public Quaternion[] endBonesRotations;
        public SphereCollider EndSphere;
        public bool gettingUp;
        public float minX;
        public float maxX;
        public float targetBounds;
        public float moveStep;

        public void Init(Vector3 startForce)
        {
            this.startForce = startForce;
        }
    }
}
