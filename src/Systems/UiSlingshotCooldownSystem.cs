/*
 * Shows slingshot reload progress on each UiSlingshotCooldown bar while a slingshot's LoadingTimer
 * is below SceneData.ProjectileChargingTime. The bar only moves forward: the stored value changes
 * only when the new fraction is at least as large, so a timer reset does not lower it.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class UiSlingshotCooldownSystem : IEcsRunSystem {
        readonly EcsFilter<UiSlingshotCooldown> _filter;
        readonly EcsFilter<Slingshot> _slingshotFilter;

        readonly CanvasView _canvasView;

        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var c = ref _filter.Get1(i);

                foreach (var j in _slingshotFilter) {
                    ref var slingshot = ref _slingshotFilter.Get1(j);

                    var timer = slingshot.view.LoadingTimer;

                    if (slingshot.view.LoadingTimer >= SceneData.ProjectileChargingTime) {
                        continue;
                    }

                    // This comparison and the one below act only when the timer equals 5 exactly.
                    // They switch the cooldown tutorial on, the general tutorial off and the
                    // bottom panel on.
                    if (slingshot.view.LoadingTimer == 5f) {
                        _canvasView.CooldownSlingshootTutorial.SetActive(true);
                        _canvasView.Tutorial.SetActive(false);
                    }

                    // All three canvases get sorting order -29 on every pass while a slingshot is
                    // reloading.
                    const int order = -29;
                    
                    _canvasView.AboveTutorialCanvas.sortingOrder = order;
                    _canvasView.Tutorial.GetComponent<Canvas>().sortingOrder = order;
                    _canvasView.TapToStartTutorial.GetComponent<Canvas>().sortingOrder = order;

                    const int secondInterval = 5;
                    
                    if (timer == secondInterval) {
                        _canvasView.Bottom.SetActive(true);
                    }
                    
                    const float maxSlingshotTimer = SceneData.ProjectileChargingTime;
                    
                    // With a charging time of 6, for example, a timer of 3 gives 0.5.
                    var progress = timer / maxSlingshotTimer;

                    if (progress >= c.Value) {
                        c.Value = progress;
                        c.ProgressBar.value = c.Value;
                    }
                }
            }
        }
    }
}
