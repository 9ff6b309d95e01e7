/*
 * Component recording whether a target is held, with its transform and entity.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct EyeArea
    {
        public bool hasTarget;
        public Transform targetTransform;
        public EcsEntity targetEntity;
    }
}
