/*
 * Trigger collider that feeds an ECS entity's view area. Each enter and exit is queued on
 * EyeAreaCollision when the entity has that component. SeekTarget holds the latest unit that
 * entered and is flagged as changed.
 */
using UnityEngine;
using Leopotam.Ecs;
using Client.Components;
using Client.Unit.Component;

namespace Client.View
{
    [RequireComponent(typeof(Collider))]
    [RequireComponent(typeof(Rigidbody))]
    public sealed class EyeArea : MonoBehaviour
    {
        public bool detectSelfTeam;
        public EcsEntity ecsEntity;
    
        private void OnTriggerEnter(Collider other)
        {
            if (!ecsEntity.IsAlive())
                return;
            if (ecsEntity.Has<EyeAreaCollision>())
                ecsEntity.Get<EyeAreaCollision>().enter.Add(other);
            // In Leopotam.Ecs, Get adds SeekTarget if it is missing, so a trigger event alone
            // creates it. The ref makes the writes below land in the component itself.
            ref var target = ref ecsEntity.Get<SeekTarget>();
            // Only objects tagged Unit become the target, and the newest one replaces any earlier
            // target. If the current target enters again, changed is left as it is.
            if (other.tag == "Unit" && other.gameObject != target.gameObject)
            {
                target.gameObject = other.gameObject;
                target.changed = true;
            }
        }
    
        private void OnTriggerExit(Collider other)
        {
            if (!ecsEntity.IsAlive())
                return;
            if (ecsEntity.Has<EyeAreaCollision>())
                ecsEntity.Get<EyeAreaCollision>().exit.Add(other);
            ref var target = ref ecsEntity.Get<SeekTarget>();
            // Exit clears the target only when the leaving object is the current one, whatever its
            // tag. Another unit that is still inside is not picked up again.
            if (other.gameObject == target.gameObject)
            {
                target.gameObject = null;
                target.changed = true;
            }
        }
    }
}
