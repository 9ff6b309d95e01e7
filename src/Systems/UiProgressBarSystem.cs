/*
 * Visits every UiProgressBar entity each frame. The door filter and canvas are declared alongside,
 * and the loop body reads only the entity.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class UiProgressBarSystem : IEcsRunSystem {
        readonly EcsFilter<UiProgressBar> _filter;
        readonly EcsFilter<Door, Health> _doorFilter;
        readonly CanvasView _canvas;

        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);
                
            }
        }
    }
}
