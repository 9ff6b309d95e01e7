using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems {
    /// <summary>
    /// Greys a button while it cannot be used: too little money for its price, or no rewarded ad
    /// to show; the style is set again only when that changes.
    /// </summary>
    sealed class UiButtonSystem : IEcsRunSystem {
        readonly EcsFilter<UiButton> _filter;

        readonly MoneyService _moneyService;
        readonly AppLovin _appLovin;

        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);
                ref var button = ref _filter.Get1(i);
                var state = (!button.checkMoney || _moneyService.IsSufices(button.money))
                    && (!button.checkRv || _appLovin.RewardedAdVideoLoaded);
                if (button.needInit || button.state != state) {
                    button.needInit = false;
                    button.state = state;
                    button.view.SetDefaultOrGrayState(state);
                }
            }
        }
    }
}
