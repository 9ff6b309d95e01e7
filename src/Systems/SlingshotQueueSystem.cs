/*
 * Keeps a slingshot's left and right projectile slots filled from the player's rotating queue of
 * projectile types. The constructor fixes one mode per instance: Create fills empty slots on
 * SlingshotQueueCreate, and UpdateQueueAfterShot refills the active slot after a shot. In either
 * mode Run ends by deleting SlingshotShotCmd from every shooting slingshot.
 */
using System.Linq;
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotQueueSystem : IEcsRunSystem {
        Method _method;
        readonly EcsFilter<SlingshotQueueCreate> _createFilter;
        readonly PlayerSaves _playerSaves;
        readonly PlayerExperienceConfig _config;
        readonly GameService _gameService;
        readonly SpecialUnitButtonConfig _specialUnitButtonConfig;
        readonly SceneData _sceneData;
        readonly EcsFilter<Slingshot, SlingshotProjectiles, SlingshotQueue, SlingshotShotCmd> _shotFilter;

        public SlingshotQueueSystem(Method method) {
            _method = method;
        }

        void IEcsRunSystem.Run() {
            switch (_method) {
                case Method.Create: {
                    Create();

                    break;
                }
                
                case Method.UpdateQueueAfterShot: {
                    UpdateQueueAfterShot();
                    
                    break;
                }
            }
            
            // The command is deleted here, so any system that reads SlingshotShotCmd has to run
            // earlier in the same frame.
            foreach (var i in _shotFilter) {
                ref var e = ref _shotFilter.GetEntity(i);
                
                e.Del<SlingshotShotCmd>();
            }
        }

        void Create() {
            
            foreach (var i in _createFilter) {
                ref var e = ref _createFilter.GetEntity(i);
                ref var c = ref _createFilter.Get1(i);

                if (c.View.QueueLeft == null) {
                    // Each type taken out is enqueued again, so the queue rotates instead of
                    // shrinking.
                    var type = _playerSaves.QueueType.Dequeue();

                    c.View.QueueLeft = new SlingshotQueueData {
                        Type = type
                    };
                    
                    _playerSaves.QueueType.Enqueue(type);
                }
                    
                if (c.View.QueueRight == null) {
                    var type = _playerSaves.QueueType.Dequeue();

                    // Without the special unit button, a Character becomes a Rock. This happens
                    // before the re-enqueue, so the rotating queue gets Rock in place of
                    // Character.
                    if(!_specialUnitButtonConfig.HasSpecialUnitButton && type == BulletTypes.Character) {
                        type = BulletTypes.Rock;
                    }

                    c.View.QueueRight = new SlingshotQueueData {
                        Type = type
                    };
                    
                    _playerSaves.QueueType.Enqueue(type);
                }

                var queueSprites = _config.QueueSprites;
                
                if (c.View.QueueLeft != null) {
                    var type = c.View.QueueLeft.Type;
                    
                    // FirstOrDefault yields the default value when no sprite matches the type, and
                    // that value is passed to the view unchanged.
                    var sprite = queueSprites.FirstOrDefault(x => x.QueueType == type);
                    
                    c.View.SetLeftSprite(sprite);
                }
                
                if (c.View.QueueRight != null) {
                    var type = c.View.QueueRight.Type;
                    
                    var sprite = queueSprites.FirstOrDefault(x => x.QueueType == type);
                    
                    c.View.SetRightSprite(sprite);
                }
                
                // Removing the command means the fill runs once per request.
                e.Del<SlingshotQueueCreate>();
            }
        }

        void UpdateQueueAfterShot() {
            // With no shot this frame, the queue does not rotate and the shot counter is not
            // updated.
            if (_shotFilter.IsEmpty()) {
                return;
            }

            // Called once per frame that has shots, not once per slingshot.
            _gameService.UpdateCountSlingShot();
            
            // One type is dequeued per shot and enqueued again, so the types cycle; it is shared
            // by every slingshot in the filter.
            var nextQueueType = _playerSaves.QueueType.Dequeue();
            _playerSaves.QueueType.Enqueue(nextQueueType);
            
            foreach (var i in _shotFilter) {
                ref var e = ref _shotFilter.GetEntity(i);
                ref var c = ref _shotFilter.Get1(i);
                
                var usedProjectileType = _sceneData.GetCurrentProjectileType(ref c);
                // Single throws unless ProjectileShootData holds exactly one entry for the fired
                // type.
                var shotData = c.view.ProjectileShootData.Single(x => x.Type == usedProjectileType);
                
                var queueSprites = _config.QueueSprites;

                var data = new SlingshotQueueData();
                
                data.Type = nextQueueType;
                
                // Here the substitution happens after the type was put back, so the queue keeps
                // Character while this slot shows Rock.
                if (!_specialUnitButtonConfig.HasSpecialUnitButton && data.Type == BulletTypes.Character) {
                    data.Type = BulletTypes.Rock;
                }

                // Only the slot on the active side is replaced, and only while the shot data
                // reports Available. Otherwise both slots keep their old data, though the type
                // dequeued above has still been rotated.
                if (c.view.IsLeftQueue && shotData.State == SlingshotProjectileState.Available) {
                    c.view.QueueLeft = data;
                    
                    var type = c.view.QueueLeft.Type;
                    
                    // Single requires exactly one sprite entry for the type, unlike the
                    // FirstOrDefault lookup used when slots are created.
                    var sprite = queueSprites.Single(x => x.QueueType == type);
                    
                    c.view.SetLeftSprite(sprite);
                    
                    e.Del<SlingshotQueueShowCmd>();
                }

                if (!c.view.IsLeftQueue && shotData.State == SlingshotProjectileState.Available) {
                    c.view.QueueRight = data;
                    
                    var type = c.view.QueueRight.Type;
                    
                    var sprite = queueSprites.Single(x => x.QueueType == type);
                    
                    c.view.SetRightSprite(sprite);

                    e.Del<SlingshotQueueShowCmd>();
                }
            }
        }

        /// <summary>
        /// Selects which of the two routines an instance runs.
        /// </summary>
        public enum Method {
            Create,
            UpdateQueueAfterShot
        }
    }
}
