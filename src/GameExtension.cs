using System.Collections.Generic;
using Client.Components;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// Shared static helpers for creating characters, targeting, ragdoll forces and throw math,
    /// used across the ECS systems.
    /// </summary>
    public static class GameExtension
    {
        public static float Percent100ToFloat1f(int v)
        {
            return default;
        }

        public static int GetEnemyTeamId(int teamId)
        {
            return default;
        }

        /// <summary>
        /// Position and rotation are passed as in, a read-only reference, so the structs are not
        /// copied per call.
        /// </summary>
        public static EcsEntity CreateCharacter(EcsWorld world, SceneData sceneData, GameService gameService,
            Config config, CharacterView prefab,
            in Vector3 position, in Quaternion rotation, int teamId)
        {
            return default;
        }

        public static int GetMeleeTransform(this List<Transform> transforms, Vector3 position, Transform ignoreTransform,
            float minDistanceForBreak)
        {
            return default;
        }

        /// <summary>
        /// The this-ref extension writes to the caller's Health component, not to a copy.
        /// </summary>
        public static void Init(this ref Health c, int cur, int max)
        {
        }

        public static void AddRandomForce(this CharacterRagdoll characterRagdoll, float maxForceTorque)
        {
        }

        /// <summary>
        /// The in quaternion avoids a copy and cannot be reassigned inside the method.
        /// </summary>
        public static Vector3 GetRandomDirectionOfForward(in Quaternion forward, Vector2 eulerOffset)
        {
            return default;
        }

        public static Quaternion GetRotationIgnoreY(Vector3 dir)
        {
            return default;
        }

        public static Vector3 GetVelocityForThrow(Vector3 startPosition, Vector3 targetPosition, float gravityY, float h)
        {
            return default;
        }
    }
}
