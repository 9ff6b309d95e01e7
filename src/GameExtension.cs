/*
 * Static helpers shared by the game's systems: team and percent conversions, building a character
 * entity from its prefab, finding a nearby target, and physics math for ragdolls and thrown
 * bodies. CreateCharacter fills the entity's components from its view, then registers the
 * transform and every child collider with GameService so that other systems can find it.
 */
using System.Collections.Generic;
using Client.Components;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client
{
    public static class GameExtension
    {
        /// <summary>
        /// Float division keeps the fraction, e.g. 25 gives 0.25.
        /// </summary>
        public static float Percent100ToFloat1f(int v)
        {
            return v / 100f;
        }

        public static int GetEnemyTeamId(int teamId)
        {
            // Any id other than PlayerId maps to PlayerId, so each team id gives the other one.
            return teamId == Idents.Team.PlayerId ? Idents.Team.EnemyId : Idents.Team.PlayerId;
        }

        public static EcsEntity CreateCharacter(EcsWorld world, SceneData sceneData, GameService gameService,
            Config config, CharacterView prefab,
            in Vector3 position, in Quaternion rotation, int teamId)
        {
            var view = Object.Instantiate(prefab, position, rotation, sceneData.monsterParent);
            var entity = view.GetEntity(world);
            // config.selfLayer is indexed by team id, so it needs an entry for every id passed in.
            view.SetLayer(config.selfLayer[teamId]);

            ref var character = ref entity.Get<Character>();
            character.teamId = teamId;
            character.damage = view.damage;
            entity.Get<Health>().Init(view.health, view.health);
            if (view.healthBar != null)
                entity.Get<HealthBar>().Init(view.healthBar);

            if (view.eyeArea != null)
            {
                view.eyeArea.ecsEntity = entity;
                view.eyeArea.gameObject.layer = gameService.GetEyeAreaLayerForTeam(teamId);
            }

            // Bards get AiBard, with their melee distance as the boost radius, instead of the
            // regular Ai, EyeArea2 and remote attack setup.
            if (view.aiType == CharacterAiType.Bard)
            {
                entity.Get<AiBard>().radiusBoost = view.meeleAttackDistance;
            }
            else
            {
                entity.Get<Ai>();
                entity.Get<EyeArea2>().findOnlyDoor = view.attackOnlyDoor;
                if (view.unitAttackType == UnitAttackType.Remote)
                    entity.Get<AiRemouteAttack>();
            }

            if (view.useIncreaseDamageAbility)
            {
                entity.Get<CharacterIncreaseDamageAbility>();
                // The ability system reads and clears these lists on every run, so they must exist
                // before any trigger fills them.
                ref var collision = ref entity.Get<EyeAreaCollision>();
                collision.enter = new List<Collider>();
                collision.exit = new List<Collider>();
            }

            gameService.GetCharacterTransforms(teamId).Add(view.transform);
            // Each child collider maps back to this entity; a collider already in the map is
            // overwritten.
            foreach (var collider in view.GetComponentsInChildren<Collider>())
                gameService.colliders[collider] = entity;

            return entity;
        }

        /// <summary>
        /// Returns the index of the closest transform other than ignoreTransform, or -1 if there is
        /// none. It stops at the first new closest one within minDistanceForBreak, so that result
        /// may not be the true nearest: with distances 5, 1, 0.5 and a break of 2, it returns index
        /// 1.
        /// </summary>
        public static int GetMeleeTransform(this List<Transform> transforms, Vector3 position, Transform ignoreTransform,
            float minDistanceForBreak)
        {
            var index = -1;
            var minDistance = float.MaxValue;
            for (var i = 0; i < transforms.Count; i++)
            {
                if (transforms[i] == ignoreTransform)
                    continue;

                var distance = Vector3.Distance(position, transforms[i].position);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    index = i;
                    if (distance <= minDistanceForBreak)
                        break;
                }
            }

            return index;
        }

        public static void Init(this ref Health c, int cur, int max)
        {
            c.cur = cur;
            c.max = max;
        }

        public static void AddRandomForce(this CharacterRagdoll characterRagdoll, float maxForceTorque)
        {
            // Each bone gains a random velocity of length up to maxForceTorque.
            foreach (var body in characterRagdoll.rbBones)
                body.velocity += Random.insideUnitSphere * maxForceTorque;
        }

        public static Vector3 GetRandomDirectionOfForward(in Quaternion forward, Vector2 eulerOffset)
        {
            // Turns forward by a random pitch within ±x degrees and a random yaw within ±y degrees
            // before taking its forward vector.
            var offset = Quaternion.Euler(Random.Range(-eulerOffset.x, eulerOffset.x), Random.Range(-eulerOffset.y, eulerOffset.y), 0);
            return forward * offset * Vector3.forward;
        }

        public static Quaternion GetRotationIgnoreY(Vector3 dir)
        {
            // Dropping the vertical part keeps the rotation level, so it turns only around Y.
            dir.y = 0;
            return Quaternion.LookRotation(dir);
        }

        /// <summary>
        /// The velocity that lands a body thrown from startPosition on targetPosition, its flight
        /// peaking h above the start under gravityY (negative).
        /// </summary>
        public static Vector3 GetVelocityForThrow(Vector3 startPosition, Vector3 targetPosition, float gravityY, float h)
        {
            var displacement = targetPosition - startPosition;
            var displacementY = displacement.y;
            displacement.y = 0;
            // The flight time is the rise to the peak, sqrt(-2h/g), plus the fall from the peak to
            // the target's height, sqrt(2(dy-h)/g). With g=-10, h=5 and dy=0 this gives 1+1 = 2
            // seconds.
            var time = Mathf.Sqrt(-2 * h / gravityY) + Mathf.Sqrt(2 * (displacementY - h) / gravityY);
            // The horizontal speed covers the flat distance in that time, and the vertical speed
            // sqrt(-2gh) reaches exactly height h, which is 10 for the numbers above.
            return displacement / time + Vector3.up * Mathf.Sqrt(-2 * gravityY * h);
        }
    }
}
