using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed partial class SlingshotShotSystem {
        readonly SceneData _sceneData;
        readonly Config _config;

        /// <summary>
        /// Clears the trails the used projectile drew, so its next flight starts a fresh one.
        /// </summary>
        void ResetTrail(Slingshot c, ref SlingshotQueue queue) {
            foreach (var trail in c.view.UsedArrow.GetComponentsInChildren<TrailRenderer>()) {
                trail.Clear();
            }
        }

        /// <summary>
        /// The projectiles held in the slingshot while charging go back to their pools as the shot
        /// leaves.
        /// </summary>
        void ReleaseHeld(Slingshot c, BulletTypes type) {
            foreach (var held in c.projectlineTransforms) {
                held.gameObject.SetActive(false);
                if (type == BulletTypes.Character) {
                    _poolService.CharacterPool.Enqueue(held.GetComponent<View.CharacterView>());
                } else {
                    _poolService.BulletPool[type].Enqueue(held.gameObject);
                }
            }
            c.projectlineTransforms.Clear();
        }

        /// <summary>
        /// Strikes the arrow and spins it once, as the pop of a projectile does.
        /// </summary>
        Transform StrikeArrow(Slingshot c, SlingshotProjectile create, SpinAnimationObject spin) {
            const float spinSpeed = 15;

            var arrow = Strike(c, create);

            if (spin != null) {
                spin.AnimateSpinEffect(spinSpeed, 1);
            }

            return arrow;
        }

        Transform Stone(Slingshot c, SlingshotProjectile create) {
            return Strike(c, create);
        }

        Transform StrikeStickman(Slingshot c, SlingshotProjectile create) {
            return Strike(c, create);
        }

        /// <summary>
        /// Puts the projectile of the active slot's type at the spawn position facing the current
        /// target and orders it for launch, once however often it is struck; another type's
        /// projectile stays where it is.
        /// </summary>
        Transform Strike(Slingshot c, SlingshotProjectile create) {
            var projectile = create.Transform;

            if (create.Type != _sceneData.GetCurrentProjectileType(ref c)) {
                return projectile;
            }

            projectile.gameObject.SetActive(true);
            projectile.position = c.view.ArrowSpawnPosition.position;

            if (c.view.CurrentTarget.transform != null) {
                projectile.LookAt(c.view.CurrentTarget.transform);
            }

            if (!c.view.BulletsOrdered.Contains(create)) {
                c.view.BulletsOrdered.Enqueue(create);
            }

            return projectile;
        }

        /// <summary>
        /// A launched character flies on as a ragdoll that lands and joins the player's team; an
        /// arrow or a stone flies as an arrow of the slingshot's config and damages what it hits.
        /// </summary>
        void Fly(Slingshot c, SlingshotProjectile data) {
            if (data.Type == BulletTypes.Character) {
                _world.NewEntity().Get<CharacterOfSlingshotCreate>().Init(c.characterRagdoll, c.stretchedCharacterViewPrefab, _sceneData.projectileTrailPrefab.gameObject);
                return;
            }

            var config = data.Type == BulletTypes.Rock ? c.view.stoneConfig : c.view.arrowConfig;
            // The arrow carries a stone to where it lands; its body does not push it on from there.
            data.Transform.GetComponent<RayData>().Rigidbody.isKinematic = data.Type == BulletTypes.Rock;
            var entity = _world.NewEntity();
            ref var arrow = ref entity.Get<Arrow>();
            arrow.Init(data.Transform.position, data.Transform.forward * c.view.throwForce, Idents.Team.PlayerId, config);
            arrow.transform = data.Transform;
            arrow.entity = entity;
            arrow.damage = config.damage;
            arrow.useGravity = config.useParabolicTrajectory;
            arrow.hitLayerTag.arrowLayer = data.Type == BulletTypes.Rock ? _config.stoneMask : _config.enemyMask[Idents.Team.PlayerId];
            entity.Get<BodyOriginHolder>() = new BodyOriginHolder { body = data.View, bodyPrefab = data.Transform, originPrefab = config.prefab, originTrail = config.trailPrefab, trailRoot = data.Transform };
        }
    }
}
