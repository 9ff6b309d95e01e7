/*
 * Runs the AI characters, their arrows, the camera follow and the wandering bards. AiSystem gives
 * every character with a live target the run animation and an AiAttack each frame. AiAttackSystem
 * then steers it with its nav agent and lands melee hits, while characters that also carry
 * AiRemouteAttack fire through AiRemouteAttackSystem, which builds Arrow entities. ArrowSystem
 * moves and raycasts those arrows and marks expired ones with ArrowRemove, and ArrowRemoveSystem
 * later returns their pooled body and trail. Melee and ranged attacks share one cooldown through
 * IsAttackReady and the entity's Timer, and both add their hits into a Damage component on the
 * target.
 */
using System;
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Client.Systems {
    /// <summary>
    /// Атака на ближнем расстоянии
    /// </summary>
    internal sealed class AiAttackSystem : IEcsRunSystem {
        private EcsFilter<Character, EyeArea2, AiAttack> _filter;
        private EcsWorld _world;

        /// <summary>
        /// Seconds between two attacks of one character; it applies to ranged shots too, because
        /// both systems go through IsAttackReady.
        /// </summary>
        private const float attackPeriod = 1f;

        void IEcsRunSystem.Run() {
            foreach (var idx in _filter) {
                ref var ch = ref _filter.Get1(idx);
                ref var eye = ref _filter.Get2(idx);
                ref var entity = ref _filter.GetEntity(idx);
                AttackTarget(ref ch, ref eye, ref entity);
            }
        }

        /// <summary>
        /// Turns the character toward its target, keeps chasing it until it is in reach, and then
        /// deals a melee hit when the cooldown allows.
        /// </summary>
        void AttackTarget(ref Character ch, ref EyeArea2 eye, ref EcsEntity entity) {
            // With no live target the nav agent drops its path, so the character stops where it
            // stands.
            if(eye.isNoDead == false) {
                ch.view.navAgent.ResetPath();
                return;
            }

            var lookDirection = eye.target.position - ch.position;
            // The height difference is dropped, so the character only turns around the vertical
            // axis. A target straight above or below gives a zero vector, which would normalize to
            // zero, so Vector3.forward is used instead.
            lookDirection.y = 0;
            ch.forward = lookDirection == Vector3.zero ? Vector3.forward : lookDirection.normalized;

            // Get adds PathToTarget if it is missing, and the current target is written into it
            // again every frame.
            ref var killTarget = ref entity.Get<PathToTarget>();
            killTarget.entity = eye.targetEntity;

            // The agent walks up to the target and stops within reach, where melee characters hit.
            if(eye.targetDistance > ch.view.meeleAttackDistance) {
                // The destination is set again every frame, so the agent follows a target that
                // moves.
                ch.view.navAgent.SetDestination(eye.target.position);
                return;
            }

            // Once in reach the path is cleared, so the character attacks from where it stands.
            ch.view.navAgent.ResetPath();
            // The Has check runs first, so a ranged character returns before IsAttackReady; its
            // cooldown is not spent here and is left for AiRemouteAttackSystem.
            if(entity.Has<AiRemouteAttack>() || IsAttackReady(ref ch, entity) == false) {
                return;
            }

            // Get adds the Damage component to the target if it is missing, and += sums hits from
            // several attackers in the same frame.
            ref var damage = ref eye.targetEntity.Get<Damage>();
            damage.target = eye.targetEntity;
            damage.amount += ch.damage;

            // Only targets that are characters get a CharacterDamagePrepare entity, which
            // CharacterDamagePrepareSystem turns into a blood effect and then destroys.
            if(eye.targetEntity.Has<Character>()) {
                _world.NewEntity().Get<CharacterDamagePrepare>().Init(eye.targetEntity, eye.target, entity, ch.damage);
            }
        }

        /// <summary>
        /// A character attacks once per attack period.
        /// </summary>
        internal static bool IsAttackReady(ref Character ch, EcsEntity entity) {
            // Get adds the Timer on the first call, so an entity with no Timer yet is judged by
            // the new component's isFinish.
            ref var timer = ref entity.Get<Components.Timer>();
            if(timer.isFinish == false) {
                return false;
            }

            // Starting the cooldown also starts the attack animation. For example, at Time.time
            // 10.0 the next attack can come once the timer passes 11.0.
            timer.value = Time.time + attackPeriod;
            ch.view.SetTrigger(Idents.Anim.isAttack);
            return true;
        }
    }
    
    /// <summary>
    /// Fires arrows for characters that carry AiRemouteAttack. Their movement toward the target
    /// stays with AiAttackSystem.
    /// </summary>
    internal sealed class AiRemouteAttackSystem : IEcsRunSystem {
        private EcsFilter<Character, EyeArea2, AiRemouteAttack> _filter;
        private EcsWorld _world;
        private Config _config;
        private PoolService _poolService;
        private TrailService _trailService;

        void IEcsRunSystem.Run() {
            foreach (var idx in _filter) {
                ref var ch = ref _filter.Get1(idx);
                ref var eye = ref _filter.Get2(idx);
                if(eye.isNoDead == false) {
                    continue;
                }

                var lookDirection = eye.target.position - ch.position;
                lookDirection.y = 0;
                ch.forward = lookDirection == Vector3.zero ? Vector3.forward : lookDirection.normalized;

                // Ranged characters use the same meeleAttackDistance to decide when to shoot.
                // Because of the &&, the cooldown is only checked and started once the target is
                // in range.
                if(eye.targetDistance <= ch.view.meeleAttackDistance && AiAttackSystem.IsAttackReady(ref ch, _filter.GetEntity(idx))) {
                    Shoot(ref ch, ref eye, _filter.GetEntity(idx));
                }
            }
        }

        /// <summary>
        /// Shoots the character's projectile from its arrow parent straight at the target, at the
        /// speed arrows fly; its body and trail are taken together. The arrow carries the
        /// shooter's damage buff to its hit.
        /// </summary>
        void Shoot(ref Character ch, ref EyeArea2 eye, EcsEntity shooter) {
            var config = ch.view.projectile;
            var start = ch.view.GetArrowParent().position;
            // The aim point is lifted by the launch point's height above the character, so a
            // target on the shooter's level is shot at level. For example, a character at y 0 with
            // its arrow parent at y 1.5 aims at the target's position plus 1.5.
            var aim = eye.target.position + Vector3.up * (start.y - ch.position.y);
            // The arrow body is taken from the projectile pool, not instantiated.
            var body = _poolService.GetObject(config.prefab, _poolService.projectile).transform;
            body.position = start;

            var entity = _world.NewEntity();
            ref var arrow = ref entity.Get<Arrow>();
            // The direction to the aim point is scaled by the configured stepLength and passed to
            // Init with the shooter's team and projectile config.
            arrow.Init(start, (aim - start).normalized * _config.arrowConfig.stepLength, ch.teamId, config);
            arrow.transform = body;
            arrow.entity = entity;
            arrow.damage = ch.damage;
            // enemyMask is indexed by the shooter's team, so the arrow's raycasts only hit that
            // team's enemy layers.
            arrow.hitLayerTag.arrowLayer = _config.enemyMask[ch.teamId];
            // The holder keeps both the pooled objects and the prefabs they came from, so
            // ArrowRemoveSystem can hand them back to the pool.
            entity.Get<BodyOriginHolder>() = new BodyOriginHolder { body = body.gameObject, bodyPrefab = body, originPrefab = config.prefab, originTrail = config.trailPrefab, trail = _trailService.GetTrail(config.trailPrefab, body), trailRoot = body };
            if(shooter.Has<CharacterIncreaseDamageBuff>()) {
                entity.Get<CharacterIncreaseDamageBuff>().amount = shooter.Get<CharacterIncreaseDamageBuff>().amount;
            }
        }
    }

    /// <summary>
    /// Each frame while the round runs, marks characters with a live target as running, faces them
    /// toward it and gives them an AiAttack.
    /// </summary>
    internal sealed class AiSystem : IEcsRunSystem {
        EcsFilter<Character, EyeArea2, Ai> _filter;
        GameService _gameService;
        Config _config;
        float _time;

        void IEcsRunSystem.Run() {
            Run(Time.deltaTime);
        }

        void Run(float deltaTime) {
            // Once the round is finished or lost, no character is updated here.
            if(_gameService.isGameContinueRoundFinish == false && _gameService.isGameRoundLose == false) {
                foreach(var idx in _filter) {
                    ref var ch = ref _filter.Get1(idx);
                    ref var eye = ref _filter.Get2(idx);
                    ref var entity = ref _filter.GetEntity(idx);
                    if(eye.isNoDead) {
                        // The Unity bool conversion of customTarget is false for both a null
                        // reference and a destroyed object. Either way the character goes idle and
                        // is skipped while the custom target is active.
                        if(eye.isCustomTargetActive && eye.customTarget == false) {
                            // The isRun flag makes the clip change happen only once, not on every
                            // frame.
                            if(ch.isRun) {
                                ch.isRun = false;
                                ch.animationSetClip = CharacterAnimations.IdleClipSet;
                            }

                            continue;
                        }

                        if(ch.isRun == false) {
                            ch.isRun = true;
                            ch.animationSetClip = CharacterAnimations.RunClipSet;
                        }

                        var lookDirection = eye.target.position - ch.position;
                        lookDirection.y = 0;
                        ch.forward = lookDirection.normalized;

                        // Get adds AiAttack if it is missing, which puts this entity into
                        // AiAttackSystem's filter; the radius is set to 1 every frame.
                        ref var attack = ref entity.Get<AiAttack>();
                        attack.radius = 1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts down ArrowRemove delays and, when one runs out, returns the arrow's body and trail to
    /// the pool and destroys the entity.
    /// </summary>
    internal sealed class ArrowRemoveSystem : IEcsRunSystem {
        private EcsFilter<ArrowRemove> _filter;
        private PoolService _poolService;
        private float _time;

        void IEcsRunSystem.Run() {
            Run(Time.deltaTime);
        }

        void Run(float deltaTime) {
            // The loop walks from the last index down, so destroying the current entity leaves the
            // lower indices, which are still to be visited, where they are.
            var i = _filter.GetEntitiesCount() - 1;
            while(i >= 0) {
                ref var arrow = ref _filter.GetEntity(i).Get<ArrowRemove>();
                // The delay is in seconds; ArrowSystem sets it to 3 when an arrow expires.
                arrow.delay -= deltaTime;
                if(arrow.delay <= 0) {
                    var bodyHolder = arrow.entity.Get<BodyOriginHolder>();

                    // If the pooled body is gone, the original prefab is passed to the pool
                    // instead.
                    var prefab = bodyHolder.body == null ? bodyHolder.originPrefab : bodyHolder.bodyPrefab.gameObject;
                    // An arrow that hit on its first raycast took no trail.
                    var trail = bodyHolder.body == null ? bodyHolder.originTrail : bodyHolder.trail == null ? null : bodyHolder.trail.gameObject;

                    _poolService.RestoteArrow(prefab);
                    if(trail != null) {
                        _poolService.RestoteTrail(trail);
                    }

                    // Get adds CharacterHasArrow to arrow.entity before RemoveViewTag is removed
                    // from it.
                    arrow.entity.Get<CharacterHasArrow>();

                    arrow.entity.Del<RemoveViewTag>();
                    _filter.GetEntity(i).Destroy();
                }

                i -= 1;
            }
        }
    }

    /// <summary>
    /// Moves every Arrow each frame and, every 0.1 seconds, raycasts it for hits, applies their
    /// damage and keeps its trail following it.
    /// </summary>
    internal sealed class ArrowSystem : IEcsRunSystem {
        private EcsFilter<Arrow> _filter;
        private EcsWorld _world;
        private SceneData _sceneData;
        private GameService _gameService;
        private Config _config;
        private PoolService _poolService;
        private TrailService _trailService;
        /// <summary>
        /// Collects frame time until the next raycast tick.
        /// </summary>
        private float _raycastTime;

        private const float period = 0.1f;

        void IEcsRunSystem.Run() {
            // Movement runs before the raycast, so the casts use this frame's position.
            LifetimeRun(Time.deltaTime);
            RaycastRun();
        }

        void LifetimeRun(float deltaTime) {
            // Expired arrows lose their Arrow component inside the loop and leave the filter, so
            // the loop walks from the last index down.
            var i = _filter.GetEntitiesCount() - 1;
            while(i >= 0) {
                ref var arrow = ref _filter.GetEntity(i).Get<Arrow>();
                arrow.lifetime -= deltaTime;
                // Gravity only bends the flight of arrows with useGravity set; the others fly
                // straight.
                arrow.velocity += arrow.useGravity ? Physics.gravity * deltaTime : Vector3.zero;
                arrow.position += arrow.velocity * deltaTime;
                // The arrow always points along its velocity.
                arrow.forward = arrow.velocity.normalized;
                arrow.transform.position = arrow.position;
                arrow.transform.forward = arrow.forward;
                // Expired arrows get an ArrowRemove with a 3 second delay and stop emitting
                // trails, so existing trail segments fade out before pooling; they fly no more.
                if(arrow.lifetime <= 0) {
                    var entity = _filter.GetEntity(i);

                    ref var removeEvent = ref _filter.GetEntity(i).Get<ArrowRemove>();
                    removeEvent.entity = arrow.entity;
                    removeEvent.delay = 3;

                    var bodyHolder = arrow.entity.Get<BodyOriginHolder>();

                    var tr = bodyHolder.trail == null ? bodyHolder.originTrail : bodyHolder.trail.gameObject;
                    foreach(var childTrail in tr.GetComponentsInChildren<TrailRenderer>()) {
                        childTrail.emitting = false;
                    }

                    ref var particleHolder = ref entity.Get<ParticleHolder>();
                    particleHolder.autodetroyTime = 3f;
                    entity.Del<Arrow>();
                }

                i -= 1;
            }
        }

        /// <summary>
        /// Handles one hit: it stops the arrow at the hit point and applies damage when the
        /// collider belongs to a living entity with Health.
        /// </summary>
        void HitTarget(ref Arrow arrow, ref EcsEntity entity, RaycastHit hit) {
            // The check against a second hit relies on the lifetime, because the arrow stays in
            // the filter until the next LifetimeRun.
            if(arrow.lifetime <= 0) {
                return;
            }

            // A zero lifetime makes the next LifetimeRun turn the arrow into an ArrowRemove.
            arrow.lifetime = 0;
            arrow.position = hit.point;

            // Colliders are mapped to entities through GameService. Walls, dead entities and
            // entities without Health stop the arrow but take no damage.
            if(_gameService.colliders.TryGetValue(hit.collider, out var target) == false || target.IsAlive() == false || target.Has<Health>() == false) {
                return;
            }

            ref var damage = ref target.Get<Damage>();
            damage.target = target;
            damage.amount += arrow.damage;
            // The isArrow flag marks this damage as coming from an arrow.
            damage.isArrow = true;

            if(target.Has<Character>()) {
                _world.NewEntity().Get<CharacterDamagePrepare>().Init(target, hit.collider.transform, arrow.entity, arrow.damage);
            }
        }

        void RaycastRun() {
            _raycastTime += Time.deltaTime;
            if(_raycastTime >= period) {
                // Subtracting the period keeps the leftover time, so 0.12 accumulated gives a tick
                // and leaves 0.02. At most one tick runs per frame.
                _raycastTime -= period;

                foreach(var i in _filter) {
                    ref var arrow = ref _filter.Get1(i);
                    var position = arrow.position + Vector3.up * arrow.positionOffset;
                    var forward = arrow.forward;
                    // The forward probe reaches as far as the arrow moves in one deltaPeriod of
                    // GameService, at stepLength per unit.
                    var stepLength = _config.arrowConfig.stepLength * _gameService.deltaPeriod;
                    var hitLayerTag = arrow.hitLayerTag;
                    ref var entity = ref _filter.GetEntity(i);
                    // The distance flown since the last cast; castPrevPosition is then moved
                    // forward for the next tick.
                    var flown = arrow.position - arrow.castPrevPosition;
                    arrow.castPrevPosition = arrow.position;

                    // The first cast sweeps back over the path flown since the last tick, so a
                    // collider the arrow passed between ticks is still found. The second cast,
                    // made only when the first misses, probes just ahead of the arrow.
                    if(Physics.Raycast(position - flown, flown, out var hit, flown.magnitude, hitLayerTag.arrowLayer)
                        || Physics.Raycast(position, forward, out hit, stepLength + .01f, hitLayerTag.arrowLayer)) {
                        HitTarget(ref arrow, ref entity, hit);
                        // ArrowTrailOrigin is removed from every arrow that hits.
                        entity.Del<ArrowTrailOrigin>();
                    } else {
                        ref var bodyHolder = ref entity.Get<BodyOriginHolder>();
                        // The trail is taken on the first tick without a hit, and the arrow is
                        // then moved to where the trail was placed.
                        if(bodyHolder.trail == null) {
                            bodyHolder.trail = _trailService.GetTrail(bodyHolder.originTrail, bodyHolder.trailRoot);
                            arrow.position = bodyHolder.trail.transform.position;
                        } else {
                            bodyHolder.trail.transform.position = arrow.position;
                        }

                        if (_gameService.isLevelSlingshotMode == false) {
                            bodyHolder.trail.transform.rotation = Quaternion.identity;
                            arrow.trailPosition = bodyHolder.trailRoot.position;
                            arrow.trailForward = bodyHolder.trailRoot.forward;
                        }
                        else {
                            // In slingshot mode the trail turns toward the flight direction by at
                            // most deltaPeriod times 500 degrees from identity; with a deltaPeriod
                            // of 0.1 that is 50 degrees.
                            bodyHolder.trail.transform.rotation = Quaternion.RotateTowards(Quaternion.identity, Quaternion.LookRotation(forward), _gameService.deltaPeriod * 500);
                            arrow.trailPosition = position;
                            arrow.trailForward = bodyHolder.trailRoot.forward;
                        }

                        // Emitting and enabled are set again on every missed tick.
                        bodyHolder.trail.emitting = true;
                        bodyHolder.trail.enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the scene camera toward the position of each CameraControll at standartVelocity,
    /// scaled by cameraSpeedMultiply.
    /// </summary>
    internal sealed class CameraControllSystem : IEcsRunSystem {
        private EcsFilter<CameraControll> _filter;
        private SceneData _sceneData;

        void IEcsRunSystem.Run() {
            foreach(var i in _filter) {
                ref var c = ref _filter.Get1(i);

                // MoveTowards never overshoots the target position. With several CameraControll
                // components, each one moves the camera in turn.
                var position = Vector3.MoveTowards(_sceneData.cameraTransform.position, c.position, c.standartVelocity * Time.deltaTime * _sceneData.cameraSpeedMultiply);
                _sceneData.cameraTransform.position = position;
            }
        }
    }

    /// <summary>
    /// Makes bards wander between random points near them, with a pause after each arrival.
    /// </summary>
    internal sealed class AiBardSystem : IEcsRunSystem {
        private EcsFilter<Character, AiBard> _filter;
        private GameService _gameService;
        private float _time;
        /// <summary>
        /// One timer is shared by all bards, so every bard that is waiting leaves on the same
        /// frame.
        /// </summary>
        private bool _canDestinationUpdate;

        void IEcsRunSystem.Run() {
            var dt = Time.deltaTime;
            if(_gameService.isGameContinueRoundFinish == false && _gameService.isGameRoundLose == false) {
                _time -= dt;
                if(_time <= 0) {
                    // The next wait is a random 0.75 to 1.25 seconds. _canDestinationUpdate is
                    // true only on the frame the timer runs out.
                    _time = Random.Range(0.75f, 1.25f);
                    _canDestinationUpdate = true;
                }
                else {
                    _canDestinationUpdate = false;
                }

                foreach(var i in _filter) {
                    ref var ch = ref _filter.Get1(i);
                    ref var ai = ref _filter.Get2(i);

                    Run(ref ch, ref ai);
                }
            } else {
                // After the round finishes or is lost, moving bards only switch to the idle
                // animation; their nav destination is left as it was.
                foreach(var i in _filter) {
                    ref var ch = ref _filter.Get1(i);
                    ref var ai = ref _filter.Get2(i);

                    if(ai.isMove) {
                        Idle(ref ch);
                    }
                }
            }
        }

        /// <summary>
        /// One step of a bard. With no point, it picks one and starts moving; on arrival it turns
        /// idle; when idle, it waits out its timeout and the shared timer before leaving again.
        /// </summary>
        void Run(ref Character ch, ref AiBard ai) {
            if(ai.isMove == false) {
                ai.point = AiBard.GetNextPointPosition(ch.position, ai.radiusBoost);
                ai.isMove = true;
                Idle(ref ch);
                Move(ref ch, ref ai);
            }

            if(ai.isIdle) {
                // animationIdleTimeout counts frames, one per call, not seconds.
                if(ai.animationIdleTimeout > 0) {
                    ai.animationIdleTimeout -= 1;
                    return;
                }

                // A bard that has arrived waits for the shared timer, then heads for a new point.
                if(_canDestinationUpdate) {
                    ai.isMove = false;
                }
                return;
            }

            // A bard within 0.5 units of its point counts as arrived.
            if(Vector3.Distance(ai.point, ch.position) <= 0.5f) {
                ai.isIdle = true;
                Idle(ref ch);
            }
        }

        static void Move(ref Character ch, ref AiBard ai) {
            ai.isIdle = false;
            ch.view.navAgent.SetDestination(ai.point);
            ch.isRun = true;
            ch.animationSetClip = CharacterAnimations.RunClipSet;
        }

        static void Idle(ref Character ch) {
            ch.isRun = false;
            ch.animationSetClip = CharacterAnimations.IdleClipSet;
        }
    }
}
