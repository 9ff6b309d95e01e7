/*
 * Holds one EcsEntity value and carries no other data.
 */
using Leopotam.Ecs;

namespace Client.Components
{
    public struct PathToTarget
    {
        public EcsEntity entity;
    }
}
