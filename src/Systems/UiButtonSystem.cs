using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems {
    /// <summary>
    /// Iterates the button entities without acting on them.
    /// </summary>
    sealed class UiButtonSystem : IEcsRunSystem {
        readonly EcsFilter<UiButton> _filter;

        readonly MoneyService _moneyService;
        readonly AppLovin _appLovin;

        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);
            }
        }
    }
}
