/*
 * Shows and hides particle effects above characters and copies transform node values into effect
 * holders. An effect is stored in the character's ContainerCharacterResfForFx under the internal
 * id of the entity that asked for it, so a later hide request on that entity finds the same
 * effect. Hide runs before Show, and Update runs last.
 */
using Client.Components;
using Leopotam.Ecs;
using System;
using UnityEngine;

namespace Client.Systems {

    internal sealed class CharacterTopFxSystem : IEcsRunSystem {
        private EcsFilter<CharacterTopFxShow> _showFilter;
        private EcsFilter<CharacterTopFxHide> _hideFilter;
        private EcsFilter<CharacterTopFx> _updateFilter;
        private PoolService _poolService;

        void IEcsRunSystem.Run() {
            Hide();
            Show();
            Update();
        }

        /// <summary>
        /// Hide requests are destroyed whether or not an effect was found under their id.
        /// </summary>
        void Hide() {
            foreach (var i in _hideFilter) {
                ref var entity = ref _hideFilter.GetEntity(i);
                ref var entityHolder = ref _hideFilter.GetEntity(i).Get<EntityHolder>();

                var character = entityHolder.character;
                var resFx = character.GetComponent<ContainerCharacterResfForFx>();
                // The effect and its child systems are stopped and returned to the temporary pool
                // only when the effect carries a ResStoreItem; in every case it is detached from
                // the character.
                if (resFx.TryGetFx(entity.GetInternalId(), out var fx)) {
                    fx.Stop();
                    foreach (var childFx in fx.GetComponentsInChildren<ParticleSystem>()) {
                        childFx.Stop();
                    }

                    resFx.RemoveFx(entity.GetInternalId());
                    var restoreItem = fx.GetComponent<ResStoreItem>();
                    if(restoreItem != null) {
                        _poolService.RestoreObject(restoreItem.gameObject, _poolService.tempItemsObjectPool);
                    }
                    fx.transform.parent = null;
                }
                entity.Destroy();
            }
        }

        void Show() {
            foreach (var i in _showFilter) {
                ref var entity = ref _showFilter.GetEntity(i);
                ref var entityHolder = ref _showFilter.GetEntity(i).Get<EntityHolder>();

                var character = entityHolder.character;
                var resFx = character.GetComponent<ContainerCharacterResfForFx>();
                ref var showComponnet = ref _showFilter.Get1(i);

                // Effects come from the temporary pool. Stopping and restarting the effect replays
                // it from the start on reuse.
                var resStore = _poolService.GetObject(showComponnet.prefab, _poolService.tempItemsObjectPool);
                resStore.gameObject.SetActive(true);
                var fx = resStore.GetComponent<ParticleSystem>();
                fx.Stop();
                fx.transform.parent = null;
                fx.Play();

                resFx.AddFx(entity.GetInternalId(), fx);
                fx.transform.parent = character.topFxPoint;
                // Only the Show component is removed, so the entity and its internal id stay for
                // the later hide.
                entity.Del<CharacterTopFxShow>();
            }
        }

        /// <summary>
        /// For each descriptor, copies every node's position, rotation and scale into the matching
        /// entry of EffectTransformNodeHolders.
        /// </summary>
        void Update() {
            foreach (var i in _updateFilter) {
                ref var entity = ref _updateFilter.GetEntity(i);
                ref var nodeDescriptor = ref _updateFilter.Get1(i);
                ref var effectTransformNodeHolders = ref entity.Get<EffectTransformNodeHolders>();

                var transforms = effectTransformNodeHolders.transforms;
                for(int j = 0, jLen = nodeDescriptor.nodes.Length; j < jLen; ++j) {
                    // With the Not filter, nodes match transforms by index. Nodes beyond the
                    // transforms array are skipped.
                    if(nodeDescriptor.filterType == EffectTransformNode.FilterType.Not) {
                        if(j < transforms.Length) {
                            transforms[j].position = nodeDescriptor.nodes[j].position;
                            transforms[j].rotation = nodeDescriptor.nodes[j].rotation;
                            transforms[j].scale = nodeDescriptor.nodes[j].scale;
                        }
                    }
                    else if(nodeDescriptor.filterType == EffectTransformNode.FilterType.Contains) {
                        // With the Contains filter, a node goes to the first text that contains
                        // its key. The index, or -1 when nothing matches, is cached per key, so
                        // the search runs only once. For example, the key "Head" against texts
                        // "Body" and "HeadTop" gives index 1.
                        if(nodeDescriptor.tmpCache.TryGetValue(nodeDescriptor.nodes[j].key, out var filterCache) == false) {
                            var key = nodeDescriptor.nodes[j].key;
                            filterCache = Array.FindIndex(effectTransformNodeHolders.texts, x => x.Contains(key));
                            nodeDescriptor.tmpCache.Add(nodeDescriptor.nodes[j].key, filterCache);
                        }

                        if(filterCache != -1) {
                            transforms[filterCache].position = nodeDescriptor.nodes[j].position;
                            transforms[filterCache].rotation = nodeDescriptor.nodes[j].rotation;
                            transforms[filterCache].scale = nodeDescriptor.nodes[j].scale;
                        }
                    }
                }
            }
        }
    }
}
