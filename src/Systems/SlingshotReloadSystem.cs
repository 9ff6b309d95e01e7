#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Visits entities that need a slingshot reload and does nothing with them.
    /// </summary>
    internal sealed class SlingshotReloadSystem : IEcsRunSystem
    {
        private EcsFilter<SlingshotReload> _filter = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                // The SlingshotReload component stays on the entity after this loop.
                var entity = _filter.GetEntity(idx);
            }
        }
    }
}
