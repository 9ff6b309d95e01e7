using Client.Components;
using Leopotam.Ecs;

namespace Client.Systems
{
    /// <summary>
    /// Destroys every door entity whose health reached zero and tells the level it fell.
    /// </summary>
    internal sealed class DoorDestroySystem : IEcsRunSystem
    {
        private EcsFilter<Door, HealthZeroEvent> _filter = null;
        private EcsWorld _world = null;
        private SceneData _sceneData = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                _world.NewEntity().Get<DoorDestroyEvent>().door = _sceneData.door;
                // Destroying the entity also removes its HealthZeroEvent, so each door is handled
                // once.
                entity.Destroy();
            }
        }
    }
}
