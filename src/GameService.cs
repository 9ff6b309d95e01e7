using System.Collections.Generic;
using UnityEngine;
using Leopotam.Ecs;
using Client.Components;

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
        /// <summary>
        /// Slingshot shots made so far.
        /// </summary>
        public int countSlingShot;

        public bool isGameContinueRoundFinish;
        public bool isGameRoundLose;
        public bool isLevelSlingshotMode;
        /// <summary>
        /// Seconds one arrow raycast step covers.
        /// </summary>
        public float deltaPeriod;
        /// <summary>
        /// A bot plays the level, so offers to the player are hidden.
        /// </summary>
        public bool autobot;
        public bool isMute;

        public List<Transform> GetCharacterTransforms(int teamId)
        {
            return default;
        }

        public int GetEyeAreaLayerForTeam(int teamId)
        {
            return default;
        }

        public void UpdateCountSlingShot()
        {
            countSlingShot++;
        }

        public void MuteClick()
        {
            isMute = !isMute;
        }

        public void AnalyticResourceEvent(GameAnalyticsSDK.GAResourceFlowType flowType, string currency, int amount, string itemType, string itemId)
        {
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
        }

        /// <summary>
        /// The character saw an enemy in reach: it turns aggressive and attacks.
        /// </summary>
        public void DetectAttack(EcsEntity entity)
        {
            entity.Get<Character>().aggressive = true;
            entity.Get<AiAttack>();
        }

        /// <summary>
        /// The character noticed an enemy: it goes after it.
        /// </summary>
        public void DetectSearch(EcsEntity entity)
        {
            entity.Get<Ai>();
        }
    }
}
