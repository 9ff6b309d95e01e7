/*
 * Shows the tap-to-start hint while a TapToStartTutorial entity exists. The hint is hidden and the
 * entity removed once the game has started, or when the start button gets a UI down event, not a
 * full click.
 */
using Client.Components;
using Zenrorex.Mobile.Helpers;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems {
    sealed class TapToStartTutorialSystem : IEcsRunSystem {
        readonly EcsFilter<TapToStartTutorial> _filter;
        readonly EcsFilter<EcsUiDownEvent> _clickFilter;

        readonly CanvasView _canvas;
        
        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var e = ref _filter.GetEntity(i);

                // Once the game has started, the entity is dropped at once and the loop stops at
                // the first entity.
                if (SetupGameHelper.IsStarted) {
                    e.Destroy();

                    _canvas.TapToStartTutorial.SetActive(false);
                    
                    break;
                }

                _canvas.TapToStartTutorial.SetActive(true);

                foreach (var j in _clickFilter) {
                    ref readonly var c = ref _clickFilter.Get1(j);

                    if (c.Sender == _canvas.StartButton.gameObject) {
                        e.Destroy();
                        
                        _canvas.TapToStartTutorial.SetActive(false);

                        break;
                    }
                }
            }
        }
    }
}
