/*
 * Spawns the projectile that a slingshot carrying SlingshotCreateProjectileCmd is about to fire.
 * The slot number comes from the slingshot's queue position and the kind comes from the scene
 * data. Each kind is taken from its pool when the pool has items and instantiated otherwise. It is
 * then placed at the arrow spawn point, added to the slingshot's projectile transforms, and the
 * BulletCollision singleton is pointed at this slingshot. Last, the placeholder transform in that
 * slot is replaced by a fresh copy under the same parent, and the old one is destroyed.
 */
using System.Linq;
using Client.Components;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotCreateProjectineSystem : IEcsRunSystem {
        readonly EcsFilter<Slingshot, SlingshotCreateProjectileCmd, SlingshotQueue> _filter;
        readonly SceneData _sceneData;
        readonly UpgradeSaves _upgradeSaves;
        readonly Config _config;
        readonly PoolService _poolService;

        void IEcsRunSystem.Run() {
            var projectileId = 0;

            foreach (var i in _filter) {
                ref var c = ref _filter.Get1(i);
                ref readonly var queue = ref _filter.Get3(i);

                // Reassigned for every slingshot, so each one uses its own queue position as the
                // slot index into Stones, StickmanTransforms or ArrowBulletsTransforms.
                projectileId = queue.QueuePos;

                var projectileType = _sceneData.GetCurrentProjectileType(ref c);

                switch (projectileType) {
                    case BulletTypes.Boomerang: {
                        Debug.LogError($"Boomerang created, ID: [{projectileId}]");
                        CreateArrow(ref c, projectileId);

                        break;
                    }

                    case BulletTypes.Rock: {
                        Debug.LogError($"Rock created, ID: [{projectileId}]");
                        CreateStone(ref c, projectileId);
                        break;
                    }
                    
                    case BulletTypes.Character: {
                        Debug.LogError($"Stickman created, ID: [{projectileId}]");
                        
                        // Any other stickman type falls back to the first prefab; the three listed
                        // types need CharacterPrefabs to hold at least three entries.
                        var characterPrefab = _upgradeSaves.StickmanType switch {

                            StickmanTypes.DefaultStickman => _config.CharacterPrefabs[0],
                            StickmanTypes.UpgradedStickman => _config.CharacterPrefabs[1],
                            StickmanTypes.Ninja => _config.CharacterPrefabs[2],
                            
                            _ => _config.CharacterPrefabs[0]
                        };
                        
                        CreateCharacter(ref c, characterPrefab, projectileId);
                        break;
                    }
                }
            }
        }
        
        void CreateStone(ref Slingshot c, int projectileId) {
            // projectileId indexes Stones directly and must be inside its range.
            var stoneTransform = c.view.Stones[projectileId];
            var start = c.view.ArrowSpawnPosition.position;
            var target = stoneTransform.position;

            // A pool count of zero or less means there is nothing to reuse, so a new stone is
            // instantiated from the config prefab.
            var stone = _poolService.BulletPool[BulletTypes.Rock].Count <= 0 ? 
                UnityEngine.Object.Instantiate(_config.StonePpefab) 
                : _poolService.BulletPool[BulletTypes.Rock].Dequeue();
            
            stone.SetActive(true);
            stone.transform.position = start;
            stone.transform.LookAt(target);
            // Every spawned stone, new or reused, gets a non-trigger collider.
            stone.GetComponent<Collider>().isTrigger = false;
            c.projectlineTransforms.Add(stone.transform);
                        
            SingletonGameObject<BulletCollision>.Instance.Slingshot = c.view;
                        
            // A copy of the placeholder waits in its place for the next projectile of its kind.
            c.view.Stones[projectileId] = UnityEngine.Object.Instantiate(stoneTransform, stoneTransform.parent);
            // The copy is made before the destroy call, and Unity defers Destroy to the end of the
            // frame, so the clone is taken from the still-live placeholder.
            UnityEngine.Object.Destroy(stoneTransform.gameObject);
        }
        
        void CreateCharacter(ref Slingshot c, CharacterView characterPrefab, int projectileId) {
            // projectileId also has to be a valid index into StickmanTransforms.
            var stickmanTransform = c.view.StickmanTransforms[projectileId];

            var view = _poolService.CharacterPool.Count <= 0
                ? GameObject.Instantiate(characterPrefab)
                : _poolService.CharacterPool.Dequeue();
            
            // Computing the offset moves and turns the view as a side effect: before it is
            // shifted, it stands at the spawn point facing the current target.
            var offset = GetCharacterRabberOffset(ref c, view);

            view.gameObject.SetActive(true);
            view.transform.position = offset;
            // Scale and body rotation are reset so a reused pooled view starts the same as a
            // freshly instantiated one.
            view.transform.localScale = Vector3.one;

            view.bodyMeshRenderer.transform.rotation = Quaternion.Euler(0, 0, 0);
            c.projectlineTransforms.Add(view.transform);
            
            BulletCollision.Instance.Slingshot = c.view;
            BulletCollision.Instance.Character = view;

            c.view.StickmanTransforms[projectileId] = UnityEngine.Object.Instantiate(stickmanTransform, stickmanTransform.parent);
            UnityEngine.Object.Destroy(stickmanTransform.gameObject);
        }

        /// <summary>
        /// Returns the spawn position pushed 2 units forward along the horizontal direction to the
        /// current target, keeping the spawn height. Only the yaw of the look rotation is used, so
        /// pitch does not affect the offset. With yaw 90 the step is (2, 0, 0), which turns a spawn
        /// point of (1, 0, 5) into (3, 0, 5).
        /// </summary>
        Vector3 GetCharacterRabberOffset(ref Slingshot c, CharacterView view) {
            view.transform.position = c.view.ArrowSpawnPosition.position;
            view.transform.LookAt(c.view.CurrentTarget.transform);

            var rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(0, view.transform.rotation.eulerAngles.y, 0);

            var forward = rotation * Vector3.forward * 2f;

            var offset = view.transform.position;
            offset.x += forward.x;
            offset.z += forward.z;

            return offset;
        }

        void CreateArrow(ref Slingshot c, int projectileId) {
            var arrowTransform = c.view.ArrowBulletsTransforms[projectileId];
            
            // Boomerangs follow the same pool rule: an empty pool means a new instance of the
            // Boomerang prefab.
            var view = _poolService.BulletPool[BulletTypes.Boomerang].Count <= 0  ?
                GameObject.Instantiate(_config.Boomerang) 
                : _poolService.BulletPool[BulletTypes.Boomerang].Dequeue();

            view.gameObject.SetActive(true);
            view.transform.position = c.view.ArrowSpawnPosition.position;

            view.GetComponent<Collider>().isTrigger = false;
            c.projectlineTransforms.Add(view.transform);
            
            BulletCollision.Instance.Slingshot = c.view;
                        
            c.view.ArrowBulletsTransforms[projectileId] = UnityEngine.Object.Instantiate(arrowTransform, arrowTransform.transform.parent);
            UnityEngine.Object.Destroy(arrowTransform.gameObject);
        }
    }
}
