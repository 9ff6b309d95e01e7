using Client.Components;
using DG.Tweening;
using Leopotam.Ecs;

namespace Client.Systems {
    /// <summary>
    /// Run does nothing with either filter.
    /// </summary>
    sealed class UiGameHelperSystem : IEcsRunSystem {
        readonly EcsFilter<UiGameHelper> _filter;
        readonly EcsFilter<SlingshotShotEvent> _slingshotShotFilter;

        void IEcsRunSystem.Run() {
        }
    }
}
