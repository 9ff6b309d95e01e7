/*
 * Counts down each CharacterDeadRemove in seconds. When the delay runs out, it resets the view's
 * focus point, hides the view, destroys the character entity and then destroys the removal entity
 * itself.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    internal sealed class CharacterDeadRemoveSystem : IEcsRunSystem {
        private EcsFilter<CharacterDeadRemove> _filter;
        private float _time;

        void IEcsRunSystem.Run() {
            Run(Time.deltaTime);
        }

        void Run(float deltaTime) {
            foreach(var index in _filter) {
                ref var preRemove = ref _filter.Get1(index);
                ref var entity = ref _filter.GetEntity(index);
                preRemove.delay -= deltaTime;
                if(preRemove.delay > 0) {
                    continue;
                }

                var focusPointHolder = preRemove.view.GetComponent<FocusPointHolder>();
                focusPointHolder.ResetPosition();

                preRemove.view.gameObject.SetActive(false);
                preRemove.view.ecsEntity.Destroy();

                entity.Destroy();
            }
        }
    }
}
