/*
 * Turns a launched character projectile into a flying ragdoll, and then into a player unit where
 * it lands. Create copies the shared projectile's pose and velocity onto a new ragdoll with a
 * trail, and swaps the create component for CharacterOfSlingshot. Update steps that component
 * through flight (subState 0) and stand-up (subState 1). It then spawns the unit and removes the
 * ragdoll, the trail and the entity. SpecialMultiFly commands spawn units directly at each of
 * their points, and every spawned unit gets the upgrade bonuses.
 */
#region
using Client.Components;
using Leopotam.Ecs;
using Client.View;
using UnityEngine;
#endregion

namespace Client.Systems
{
    internal sealed class CharacterOfSlingshotSystem: IEcsRunSystem
    {
        private EcsWorld _world;
        private SceneData _sceneData;
        private GameService _gameService;
        private Config _config;
        private PoolService _poolService;
        private TrailService _trailService;
        private PlayerUpgradeService _playerUpgradeService;
        private UpgradeSaves _upgradeSaves;
        private EcsFilter<CharacterOfSlingshotCreate> _createFilter;
        private EcsFilter<CharacterOfSlingshot> _filter;
        private EcsFilter<Components.Cmd.SpecialMultiFly> _specialFlyFilter;
        
        void IEcsRunSystem.Run()
        {
            // Create runs before Update, so a ragdoll made this frame already gets its first timer
            // step.
            Create();
            Update();
            foreach (var idx in _specialFlyFilter)
            {
                ref var fly = ref _specialFlyFilter.Get1(idx);
                // Each point spawns a unit with identity rotation, and the command entity is
                // destroyed after this single pass.
                foreach (var point in fly.points)
                    SpawnCharacter(fly.item.characterPrefab, point, Quaternion.identity);
                _specialFlyFilter.GetEntity(idx).Destroy();
            }
        }

        /// <summary>
        /// The character projectile just launched gives its place and speed to a ragdoll that
        /// flies on with a trail.
        /// </summary>
        private void Create()
        {
            foreach (var idx in _createFilter)
            {
                var entity = _createFilter.GetEntity(idx);
                ref var create = ref _createFilter.Get1(idx);
                // Every creation reads the one projectile BulletCollision holds; that projectile
                // is hidden once its velocity has passed to the ragdoll.
                var projectile = BulletCollision.Instance.Projectile;
                var ragdoll = Object.Instantiate(create.characterRagdoll, projectile.transform.position, projectile.transform.rotation);
                ragdoll.SetVelocity(projectile.GetComponent<RayData>().Rigidbody.velocity);
                projectile.SetActive(false);

                ref var c = ref entity.Get<CharacterOfSlingshot>();
                c.Init(ragdoll, create.characterView);
                c.subState = 0;
                c.stateTime = 0;
                c.trail = _trailService.Instantiate(create.trailPrefab, ragdoll.checkVelocityBody.transform, Vector3.zero).transform;
                // Removing the create component keeps this entity from spawning another ragdoll
                // next frame.
                entity.Del<CharacterOfSlingshotCreate>();
            }
        }

        /// <summary>
        /// The ragdoll flies until it comes down onto the ground, stands up there, and the
        /// character it becomes joins the fight.
        /// </summary>
        private void Update()
        {
            foreach (var idx in _filter)
            {
                ref var c = ref _filter.Get1(idx);
                var body = c.characterRagdoll.checkVelocityBody;
                c.stateTime += Time.deltaTime;

                switch (c.subState)
                {
                    case 0:
                        // Landing needs a falling body and ground within 0.5 units straight below,
                        // and the bitmask selects only the ground layer. A body still rising after
                        // launch therefore never counts as landed.
                        if (body.velocity.y < 0 && Physics.Raycast(body.position, Vector3.down, out var hit, 0.5f, 1 << Idents.Layers.GroundId))
                        {
                            c.landPoint = hit.point;
                            c.characterRagdoll.SetStateStandUp();
                            // Disabling the rigidbodies stops physics from moving the body while
                            // the stand-up plays.
                            c.characterRagdoll.ragdoll1.SetRigidbodyActive(false);
                            c.subState = 1;
                            c.stateTime = 0;
                        }
                        break;

                    case 1:
                        // stateTime was reset at landing, so this waits standUpDuration seconds of
                        // stand-up.
                        if (c.stateTime >= c.characterRagdoll.ragdoll1.standUpDuration)
                        {
                            var root = c.characterRagdoll.ragdoll1.transform;
                            // The unit takes the land point and the facing of the ragdoll's root.
                            SpawnCharacter(c.prefab, c.landPoint, root.rotation);
                            _trailService.Destroy(c.trail.gameObject);
                            Object.Destroy(c.characterRagdoll.gameObject);
                            _filter.GetEntity(idx).Destroy();
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// The player's unit gets the health and damage bonuses of the upgrade levels bought.
        /// </summary>
        private void SpawnCharacter(CharacterView prefab, in Vector3 position, in Quaternion rotation)
        {
            var entity = GameExtension.CreateCharacter(_world, _sceneData, _gameService, _config, prefab, position, rotation, Idents.Team.PlayerId);
            // Example: a base max of 100, GetHpAdd of 20 and hpLevel 3 give 160, passed as both
            // Health values; level 0 leaves the base.
            var health = entity.Get<Health>().max + _playerUpgradeService.GetHpAdd() * _upgradeSaves.hpLevel;
            entity.Get<Health>().Init(health, health);
            // Damage grows the same way, by the per-level bonus times damageLevel.
            entity.Get<Character>().damage += _playerUpgradeService.GetDamageAdd() * _upgradeSaves.damageLevel;
        }
    }
}
