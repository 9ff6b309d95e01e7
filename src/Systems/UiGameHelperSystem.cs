/*
 * Relies on SlingshotShotEvent, which SlingshotShotSystem adds when a slingshot fires. While no
 * such event exists, each helper view stays active; in the first frame one does, the views are
 * hidden and their entities destroyed.
 */
using Client.Components;
using DG.Tweening;
using Leopotam.Ecs;

namespace Client.Systems {
    /// <summary>
    /// Shows the game helper until a slingshot shoots.
    /// </summary>
    sealed class UiGameHelperSystem : IEcsRunSystem {
        readonly EcsFilter<UiGameHelper> _filter;
        readonly EcsFilter<SlingshotShotEvent> _slingshotShotFilter;

        void IEcsRunSystem.Run() {
            var isShot = !_slingshotShotFilter.IsEmpty();
            foreach (var i in _filter) {
                _filter.Get1(i).view.SetActive(!isShot);
                if (isShot) {
                    _filter.GetEntity(i).Destroy();
                }
            }
        }
    }
}
