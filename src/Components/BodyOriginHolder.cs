using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// The arrow's pooled body and trail, and the origin objects used while none was taken.
    /// </summary>
    public struct BodyOriginHolder
    {
        public GameObject body;
        public Transform bodyPrefab;
        public GameObject originPrefab;
        public GameObject originTrail;
        public TrailRenderer trail;
        public Transform trailRoot;
    }

    public struct ParticleHolder
    {
        public float autodetroyTime;
    }

    public struct CharacterHasArrow
    {
    }

    public struct RemoveViewTag
    {
    }

    public struct ArrowTrailOrigin
    {
    }
}
