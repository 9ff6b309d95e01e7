/*
 * Fires a slingshot that carries SlingshotShotCmd. The fired type is read from the left or right
 * queue slot according to IsLeftQueue. Its view is found, the trail is reset, the held projectile
 * is released, and SlingshotShotEvent is added for listeners such as the game helper UI. The arrow
 * and the stone or stickman views are then struck and StonesTargetObj is aligned. Finally the next
 * entry of BulletsOrdered is flown and launched according to its type.
 */
using System.Linq;
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed partial class SlingshotShotSystem : IEcsRunSystem {
        readonly EcsFilter<Slingshot, SlingshotProjectiles, SlingshotQueue, SlingshotShotCmd> _filter;
        readonly EcsWorld _world;
        readonly PoolService _poolService;

        void IEcsRunSystem.Run() {
            const float scatter = 0.01f;

            foreach (var i in _filter) {
                ref var slingshotEntity = ref _filter.GetEntity(i);
                ref var c = ref _filter.Get1(i);
                ref var projectiles = ref _filter.Get2(i);
                ref var queue = ref _filter.Get3(i);

                var usedProjectileType = c.view.QueueLeft.Type;
                
                if (!c.view.IsLeftQueue) {
                    usedProjectileType = c.view.QueueRight.Type;
                }
                
                // Views must hold an entry of the fired type, since its View is read right away.
                var usedProjectileView = projectiles.Views.FirstOrDefault(x => x.Type == usedProjectileType);
                var projectileObj = usedProjectileView.View.gameObject;
                
                ResetTrail(c, ref queue);
                ReleaseHeld(c, usedProjectileType);

                // The queue position picks the fired type's view in Views, and ^1, the last
                // element, supplies the other view. With three views and id 0, a Boomerang shot
                // uses Views[0] as the arrow and Views[2] as the stone.
                var id = queue.QueuePos;

                var usedProjectileSpinAnimObj = projectileObj.GetComponent<SpinAnimationObject>();
                
                Debug.Log("Shoot");
                // The event is added before any launch, so it exists even when BulletsOrdered is
                // empty.
                slingshotEntity.Get<SlingshotShotEvent>();

                switch (usedProjectileType) {
                    case BulletTypes.Boomerang: {
                        var arrowCreate = projectiles.Views[id];
                        var stoneCreate = projectiles.Views[^1];

                        var arrowTransform = StrikeArrow(c, arrowCreate, usedProjectileSpinAnimObj);
                        var stoneTransform = Stone(c, stoneCreate);

                        // The target copies the stone's position and the arrow's rotation.
                        c.view.StonesTargetObj.position = stoneTransform.position;
                        c.view.StonesTargetObj.rotation = arrowTransform.rotation;
                        
                        break;
                    }
                    
                    case BulletTypes.Rock: {
                        var arrowCreate = projectiles.Views[^1];
                        var stoneCreate = projectiles.Views[id];

                        var arrowTransform = StrikeArrow(c, arrowCreate, usedProjectileSpinAnimObj);
                        var stoneTransform = Stone(c, stoneCreate);

                        c.view.StonesTargetObj.position = stoneTransform.position;
                        c.view.StonesTargetObj.rotation = arrowTransform.rotation;
                        
                        break;
                    }
                    
                    case BulletTypes.Character: {
                        var arrowCreate = projectiles.Views[^1];
                        var stickmanCreate = projectiles.Views[id];

                        var arrowTransform = StrikeArrow(c, arrowCreate, usedProjectileSpinAnimObj);
                        var stickmanTransform = StrikeStickman(c, stickmanCreate);

                        c.view.StonesTargetObj.position = stickmanTransform.position;
                        c.view.StonesTargetObj.rotation = arrowTransform.rotation;

                        break;
                    }
                }

                if (c.view.BulletsOrdered.Count > 0) {
                    float scatterX(Vector3 vector) {
                        // Random.value lies in 0..1, so this adds a value in -0.01..0.01 to the x
                        // angle; a random value of 0.75 adds 0.005.
                        var value = UnityEngine.Random.value * 2 * scatter - scatter;
                        
                        return value + vector.x;
                    }

                    // The aim keeps the target's z angle and turns y back by 10 degrees.
                    var scatterVector3 = new Vector3(scatterX(c.view.StonesTargetObj.localEulerAngles), 
                        c.view.StonesTargetObj.localEulerAngles.y - 10, 
                        c.view.StonesTargetObj.localEulerAngles.z);

                    // One ordered bullet is launched per shot, in first-in, first-out order.
                    var data = c.view.BulletsOrdered.Dequeue();

                    Debug.LogError($"Projectile launched, type: [{data.Type}]");
                    Fly(c, data);

                    switch (data.Type) {
                        case BulletTypes.Character: {
                            SingletonGameObject<BulletCollision>.Instance.Projectile = data.Transform.gameObject;
                            var rayDataBigBossView = data.Transform.GetComponent<RayDataBigBossView>();

                            rayDataBigBossView.StartShootEvent(scatterVector3);
                
                            // Each launch case returns from Run, so slingshots after this one in
                            // the filter are not handled in the same frame.
                            return;
                        }

                        case BulletTypes.Boomerang: {
                            SingletonGameObject<BulletCollision>.Instance.Projectile = data.Transform.gameObject;
                            var rayDataBigBossView = data.Transform.GetComponent<RayDataBigBossView>();

                            rayDataBigBossView.StartShootEvent(scatterVector3);
                            return;
                        }

                        case BulletTypes.Rock: {
                            SingletonGameObject<BulletCollision>.Instance.Projectile = data.Transform.gameObject;

                            data.Transform.gameObject.GetComponent<Collider>().isTrigger = false;
                            
                            // Rocks also reset the static camera shoot state and the static boost
                            // flag before their velocity is set.
                            CameraMove.ShootState = ShootState.None;

                            CreateOrBoostStoneEvent.Boost = false;
                            
                            var rayDataView = data.Transform.GetComponent<RayDataView>();
                            var rayData = data.Transform.GetComponent<RayData>();

                            // The rock flies at its speed along the scattered aim's angles.
                            rayData.Rigidbody.velocity = Quaternion.Euler(scatterVector3) * Vector3.forward * rayDataView.Speed;

                            for (var j = 0; j < rayDataView.Trails.Length; j++) {
                                rayDataView.Trails[j].SetActive(false);
                            }
                            
                            Debug.Log("SHOOT >>");
                            return;
                        }
                    }
                }
            }
        }
    }
}
