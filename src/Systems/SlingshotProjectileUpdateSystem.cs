/*
 * Plays the pop-in of slingshot projectiles with DOTween on slingshots that have
 * SlingshotProjectileUpdate. Each tween drives the alpha of a projectile's _localPosOffset to 1
 * over 0.065 seconds. Its completion spins the used arrow at speed 15 and makes that arrow's
 * collider non-trigger.
 */
using Client.Components;
using DG.Tweening;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotProjectileUpdateSystem : IEcsRunSystem {
        readonly EcsFilter<Slingshot, SlingshotProjectileUpdate> _filter;
        readonly EcsWorld _world;
        
        void IEcsRunSystem.Run() {
            const float popSpeed = 0.065f;
            const float spinSpeed = 15;
            
            foreach (var i in _filter) {
                ref readonly var slingshot = ref _filter.Get1(i);
                ref var updateData = ref _filter.Get2(i);
                
                var projectiles = slingshot.view.ArrowBulletsTransforms;
                
                var usedArrowSpinAnimObj = slingshot.view.UsedArrow.GetComponent<SpinAnimationObject>();
                var usedArrowCollider = slingshot.view.UsedArrow.GetComponent<Collider>();

                // Boost is a one-shot flag that is cleared here. It animates every projectile
                // instead of only the first, and its completion handler runs once per projectile.
                if (updateData.Boost) {
                    updateData.Boost = false;

                    for (var j = 0; j < projectiles.Count; j++) {
                        // Copying the loop variable gives each closure its own index. Capturing j
                        // directly would make every callback read its final value, which equals
                        // projectiles.Count.
                        var index = j;
                        DOTween.ToAlpha(() => projectiles[index]._localPosOffset, f => projectiles[index]._localPosOffset = f, 1, popSpeed).OnComplete(() => {
                            usedArrowSpinAnimObj.AnimateSpinEffect(spinSpeed, 1);

                            usedArrowCollider.isTrigger = false;
                        });
                    }
                    
                    continue;
                }
                
                DOTween.ToAlpha(() => projectiles[0]._localPosOffset, f => projectiles[0]._localPosOffset = f, 1, popSpeed).OnComplete(() => {
                    usedArrowSpinAnimObj.AnimateSpinEffect(spinSpeed, 1);
                    
                    usedArrowCollider.isTrigger = false;
                });
            }
        }
    }
}
