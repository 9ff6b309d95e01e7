/*
 * Holds a transform, a delay and an entity for removing an arrow; Init fills the first two and
 * leaves entity for the caller.
 */
using Client.View;

namespace Client.Components
{
    public struct ArrowRemove : Leopotam.Ecs.IEcsAutoReset<ArrowRemove>
    {
        public UnityEngine.Transform transform;
        public float delay;
        public Leopotam.Ecs.EcsEntity entity;

        public void Init(UnityEngine.Transform transform, float delay)
        {
            this.transform = transform;
            this.delay     = delay;
        }

        public void AutoReset(ref ArrowRemove c)
        {
        }
    }
}
