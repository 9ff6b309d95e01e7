/*
 * Destroys the game object of each SlingshotProjectilesRemove view that is still assigned; the
 * component and its entity stay in place.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotProjectilesSystem : IEcsRunSystem {
        readonly EcsFilter<SlingshotProjectilesRemove> _removeFilter;
        
        void IEcsRunSystem.Run() {
            foreach (var i in _removeFilter) {
                ref readonly var item = ref _removeFilter.Get1(i);

                if (item.View != null) {
                    UnityEngine.Object.Destroy(item.View.gameObject);
                    Debug.LogError("Removed");
                }
            }
        }
    }
}
