using System.Collections.Generic;
using UnityEngine;
using Leopotam.Ecs;

namespace Client
{
    /// <summary>
    /// Pairs an ECS entity with its scene transform so a target can be checked and located
    /// together.
    /// </summary>
    public struct CharacterTarget
    {
        public EcsEntity entity;
        public Transform transform;

        public bool IsAlive()
        {
            return default;
        }
    }

    public sealed class GameService
    {
        public List<Transform> teamATransforms;
        public List<Transform> teamBTransforms;
        /// <summary>
        /// Maps physics colliders back to their entities, so collision callbacks can find the
        /// component data.
        /// </summary>
        public Dictionary<Collider, EcsEntity> colliders;
        /// <summary>
        /// A single fixed target stored with the same shape as a character target.
        /// </summary>
        public CharacterTarget doorTarget;

        public GameDebugWindow gameDebugWindow;
        public PlayerLockItemConfig specialUnitButtonLockItem;

        public List<Transform> GetCharacterTransforms(int teamId)
        {
            return default;
        }

        public int GetEyeAreaLayerForTeam(int teamId)
        {
            return default;
        }
    }
}
