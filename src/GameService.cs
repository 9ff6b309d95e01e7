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
            return entity.IsAlive() && transform != null;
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
        /// <summary>
        /// The scene, its canvas and the saves the level is played with.
        /// </summary>
        public SceneData sceneData;
        public Systems.CanvasView canvas;
        public SaveService saveDatas;
        public CameraContainer cameraContainer;
        /// <summary>
        /// Coins flying on the camera canvas, counted by the id of the command that added them.
        /// </summary>
        public CountById countAddCameraCanvasEffects = new CountById();
        /// <summary>
        /// The bot's slingshot; the special shot needs one.
        /// </summary>
        public View.SlingshotView _botSlingshotView;
        /// <summary>
        /// The tester's debug button may show with the top buttons.
        /// </summary>
        public bool DebugButtonActive;
        /// <summary>
        /// A tap has picked a target to destroy.
        /// </summary>
        public bool rightTapToDestroy;
        /// <summary>
        /// Doors the current level holds; its progress counts the destroyed ones against it.
        /// </summary>
        public int levelDoorCount;
        /// <summary>
        /// Raised for a character made out of a spawned view, such as a wave point's enemy.
        /// </summary>
        public System.Action<EcsEntity, CharacterConfig> onCreateEntityFromEntity;

        public List<Transform> GetCharacterTransforms(int teamId)
        {
            return teamId == Idents.Team.PlayerId ? teamATransforms : teamBTransforms;
        }

        public int GetEyeAreaLayerForTeam(int teamId)
        {
            return teamId == Idents.Team.PlayerId ? Idents.Layers.EyeAreaDetectA : Idents.Layers.EyeAreaDetectB;
        }

        public void UpdateCountSlingShot()
        {
            countSlingShot++;
        }

        /// <summary>
        /// The round goes on: characters act again.
        /// </summary>
        public void Continue()
        {
            isGameContinueRoundFinish = false;
            isGameRoundLose = false;
        }

        /// <summary>
        /// Starts the intro animation; GameSystem steps leftAnim while it is enabled.
        /// </summary>
        public void PlayAnimation()
        {
            sceneData.leftAnim.enabled = true;
        }

        /// <summary>
        /// Shows or hides the buttons over the game screen; the debug button only while
        /// DebugButtonActive.
        /// </summary>
        public void TopUiButtonState(bool state)
        {
            canvas.debugButton.SetActive(state && DebugButtonActive);
        }

        /// <summary>
        /// The game screen's bar shows the share of the level's doors destroyed so far.
        /// </summary>
        public void UpdateCurrentLevelProgress()
        {
            var progress = levelDoorCount > 0 ? (float)saveDatas.levelSaves.DestroyedDoorCount / levelDoorCount : 0f;
            canvas.gameScreen.progressBar.SetFillAmount(Mathf.Clamp01(progress));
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
