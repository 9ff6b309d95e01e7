/*
 * Sight-area component for target search: a radius, a type and the filter flags findOnlyDoor and
 * isNoDead, the found target as transform and entity with its distance, and a custom target with
 * its own active flag.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct EyeArea2: IEcsAutoReset<EyeArea2>
    {
        public bool       findOnlyDoor;
        public bool       isTargetFound;
        public Transform target;
        public EcsEntity  targetEntity;
        public float      radius;
        
        public float      targetDistance;

        public EyeAreaType type;
        public bool       isNoDead;
        public bool       isCustomTargetActive;
        public Transform  customTarget;
        public EcsEntity  customEntity;
        public bool       isActive;

        public void AutoReset(ref EyeArea2 c)
        {
        }
    }
}
