#region

using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using Client.View;
using DG.Tweening;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Owns the level session: UI input, door and all-enemies-dead events, and tap targeting.
    /// </summary>
    internal sealed class GameSystem : IEcsInitSystem, IEcsRunSystem
    {
        private EcsFilter<Game> _filter = null;
        private EcsFilter<EcsUiClickEvent> _clickFilter = null;
        private EcsFilter<EcsUiDownEvent> _uiDownFilter = null;
        private EcsFilter<DoorDestroyEvent> _doorDestroyFilter = null;
        private EcsFilter<EnemyAllDeadEvent> _enemyAllDeadFilter = null;
        private EcsWorld _world = null;
        private SceneData _sceneData = null;
        private GameService _gameService = null;
        private CanvasView _canvas = null;
        private LevelSaves _levelSaves = null;
        private Config _config = null;
        private AppLovin _appLovin = null;
        private IYandexAppMetrica _yandexAppMetrica = null;
        private AnalyticsService _analyticsService = null;
        private SpecialUnitButtonConfig _specUnitConfig = null;

        /// <summary>
        /// UI must exist before the level reloads, and the debug button is shown last.
        /// </summary>
        void IEcsInitSystem.Init()
        {
            InitUi();
            ReloadLevel();
            DebugButtonShow();
        }

        void IEcsRunSystem.Run()
        {
            // leftAnim is stepped by hand with the frame delta only while enabled.
            if (_sceneData.leftAnim.enabled)
            {
                _sceneData.leftAnim.Update(Time.deltaTime);
            }

            UpgradePopupShow();

            foreach (var idx in _uiDownFilter)
            {
                var component = _uiDownFilter.Get1(idx);
                switch (component.WidgetName)
                {
                    case "Down":
                    {
                        // Assumes the Game entity sits at filter index 0; an empty filter breaks
                        // this.
                        var entity = _filter.GetEntity(0);
                        ref var game = ref _filter.Get1(0);
                        if (game.IsState(Game.State.Game))
                            entity.Get<SlingshotBulbSpawnRandomCmd>();
                        break;
                    }
                }
            }

            foreach (var idx in _clickFilter)
            {
                var component = _clickFilter.Get1(idx);
                switch (component.WidgetName)
                {
                    case "Special":
                    {
                        var entity = _filter.GetEntity(0);
                        ref var game = ref _filter.Get1(0);
                        // The special shot needs the game state, a full reload counter and a bot
                        // slingshot view.
                        if (game.IsState(Game.State.Game) && _levelSaves.currentSpecBulbReload >= _levelSaves.allSpecBulbReload && _gameService._botSlingshotView)
                            entity.Get<SpecialBulbSpawnCmd>();
                        break;
                    }
                    
                    case "CrosshairButton":
                        _gameService.Continue();
                        _canvas.upgradePopup.gameObject.SetActive(false);
                        break;

                    case "BestContinueButton":
                        _gameService.Continue();
                        _canvas.gameScreen.ButtonContinue.gameObject.SetActive(false);
                        break;

                    case "InitButton":
                        // Starts the intro animation only in the Init state with showGame set.
                        if (_filter.GetEntity(0).Get<Game>().IsState(Game.State.Lobby) &&
                        _filter.GetEntity(0).Get<Game>().showGame)
                        {
                            _gameService.PlayAnimation();
                        }
                        break;

                    case "BestRestartButton":
                    case "DebugButtonRestart":
                    case "DebugButtonRestart1":
                        _world.NewEntity().Get<LevelLoadCurrentCmd>();
                        break;

                    case "BestClaimButtonNoThanks":
                        _world.NewEntity().Get<LevelNextCmd>();
                        break;

                    case "DebugButtonNext":
                    case "DebugButtonNext1":
                        // On the group's last level (index maxLevel - 1 or beyond) moves to the
                        // next group instead of the next level.
                        if (_levelSaves.level >= _config.maxLevel - 1) _world.NewEntity().Get<LevelGroupNextCmd>();
                        else _world.NewEntity().Get<LevelNextCmd>();
                        break;

                    case "BestClaimButtonWatchVideo":
                    {
                        // Without a loaded rewarded ad the tap does nothing; the callback is set
                        // before the ad is shown so the reward is not lost.
                        if (_appLovin.RewardedAdVideoLoaded)
                        {
                            // Any reward callback advances one level, whatever its arguments.
                            _appLovin.RewardedAdVideoCallback = (a, b) => _world.NewEntity().Get<LevelNextCmd>();
                            _appLovin.ShowRewarded();
                        }
                        break;
                    }

                    case "S_ToMenuButton":
                    {
                        _canvas.settingsScreen.gameObject.SetActive(false);
                        _gameService.TopUiButtonState(true);
                        break;
                    }

                    case "S_CloseButton":
                    {
                        _canvas.settingsScreen.gameObject.SetActive(false);
                        _gameService.DebugButtonActive = false;
                        break;
                    }
                }
            }

            // Each destroyed door counts toward level progress, then the event entity is destroyed
            // and a slingshot is created.
            foreach (var idx in _doorDestroyFilter)
            {
                var component = _doorDestroyFilter.Get1(idx);
                var doorPosX = component.door.transform.parent.localPosition.x;
                _levelSaves.DestroyedDoorCount++;
                _gameService.UpdateCurrentLevelProgress();
                _doorDestroyFilter.GetEntity(idx).Destroy();
                SlingshotCreate();
            }

            foreach (var idx in _enemyAllDeadFilter)
            {
                // An all-enemies-dead event marks the Game entity as won; GameWinSystem consumes
                // it.
                _filter.GetEntity(0).Get<GameWin>();
                _enemyAllDeadFilter.GetEntity(idx).Destroy();
            }

            // Cast from the cursor up to 100000 units against the loot layer, including triggers.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float dis = 100000;
            // A TargetIndex of -1 turns tap targeting off.
            if (_levelSaves.TargetIndex != -1 && Physics.Raycast(ray, out RaycastHit hit, dis, _sceneData.LootLayer, QueryTriggerInteraction.Collide))
            {
                foreach (var idx in _filter)
                {
                    // The hit entity id is stored negated in TargetIndex.
                    _levelSaves.TargetIndex = -hit.transform.GetComponentInParent<TargetView>().BindedEntity.GetInternalId();
                    
                    _gameService.rightTapToDestroy = true;
                    
                    // The right-tap command carries the world hit point.
                    _filter.GetEntity(idx).Get<RightTapToDestroyCmd>().pos = hit.point;
                }
            }
        }

        private void WavePointsCreate()
        {
        }

        private Leopotam.Ecs.EcsEntity UpgradePopupShow()
        {
            return default;
        }

        private void BannerShow()
        {
        }

        private void AnalyticsLevelStart()
        {
        }

        private void SlingshotHide()
        {
        }

        private void SlingshotShow()
        {
        }

        private Leopotam.Ecs.EcsEntity SlingshotCreate()
        {
            return default;
        }

        private void InitUi()
        {
        }
        
        private void ReloadLevel()
        {
        }

        private void CreateDoor()
        {
        }

        private void DebugButtonShow()
        {
        }

        private void SpecialUnitButtonTutorialCreate()
        {
        }

        private void SpecialUnitButtonShow()
        {
        }

        private void TapToStartTutorialCreate()
        {
        }
    }
}
