using Client.Components;
using Leopotam.Ecs;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Client.Systems {
    /// <summary>
    /// Обработка урона для игрока
    /// </summary>
    internal sealed class CharacterDamagePrepareSystem : IEcsRunSystem {
        private EcsFilter<CharacterDamagePrepare> _filter;
        private EcsWorld _world;
        private SceneData _sceneData;

        void IEcsRunSystem.Run() {
            foreach(var index in _filter) {
                ref var entity = ref _filter.GetEntity(index);
                ref var damage = ref _filter.Get1(index);

                // The value is drawn from [0, n + n/2). Draws below n pick their own index and the
                // rest shift down by n/2, so the upper half of the prefabs is picked twice as often.
                // The clamp keeps the index in range.
                float halfCount = _sceneData.fxSmallBloodPrefabs.Length / 2f;
                float rand = UnityEngine.Random.Range(0, _sceneData.fxSmallBloodPrefabs.Length + halfCount);

                int prefabIndex = 0;
                if (rand < _sceneData.fxSmallBloodPrefabs.Length) {
                    prefabIndex = Mathf.FloorToInt(rand);
                }
                else {
                    prefabIndex = Mathf.FloorToInt(rand - halfCount);

                }

                prefabIndex = Mathf.Clamp(prefabIndex, 0, _sceneData.fxSmallBloodPrefabs.Length - 1);

                FxCharacterDestory(damage.targetTransform.gameObject, _sceneData.fxSmallBloodPrefabs[prefabIndex], 1.5f);
                entity.Destroy();
            }
        }

        void FxCharacterDestory(GameObject origin, ParticleSystem prefab, float time) {
            Debug.Assert(origin != null);
            Debug.Assert(prefab != null);

            var fx = Object.Instantiate(prefab, _sceneData.fullSceneRoot);
            fx.transform.position = origin.transform.position;
            fx.Play();

            var liveTime = fx.main.duration;
            if (fx.main.startLifetimeMultiplier > 0) {
                liveTime += fx.main.startLifetime.constant;
            }
            // A time of -1 means the effect lives for its duration plus start lifetime. Any other
            // value is used as given.
            Object.Destroy(fx.gameObject, time == -1 ? liveTime : time);
        }
    }
}
