using Client.Components;
using Leopotam.Ecs;

namespace Client.Systems
{
    /// <summary>
    /// Walks eye areas that have a collision and reads both components without acting on them.
    /// </summary>
    public sealed class EyeAreaCollisionSystem : IEcsRunSystem
    {
        private EcsFilter<EyeArea, EyeAreaCollision> _filter = null;
        
        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var eyeArea = ref _filter.Get1(idx);
                ref var eyeAreaCollision = ref _filter.Get2(idx);
            }
        }
    }
}
