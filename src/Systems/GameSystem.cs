/*
 * Drives a level from the lobby to its end. Init builds the UI, creates the Game entity with its
 * door, wave points and hidden slingshot, and then sets up the debug window. Each frame, Run steps
 * the left animation, offers the upgrade popup and turns UI presses and clicks into commands and
 * screen changes. It also rebuilds the slingshot when a door falls, marks a win when all enemies
 * died, and turns a tap on the loot layer into a targeting command. Run reads the Game entity at
 * filter index 0, so ReloadLevel must have created it first.
 */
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
    internal sealed class GameSystem : IEcsInitSystem, IEcsRunSystem
    {
        /// <summary>
        /// Holds the single Game entity; every Get1(0) and GetEntity(0) here relies on index 0
        /// being that entity.
        /// </summary>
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
        private PoolService _poolService = null;

        void IEcsInitSystem.Init()
        {
            // The screens are set first, then ReloadLevel creates the Game entity that Run's
            // index-0 reads need, and the debug window comes last.
            InitUi();
            ReloadLevel();
            DebugButtonShow();
        }

        void IEcsRunSystem.Run()
        {
            // The left animation is stepped by hand with the frame time, and only while it is
            // enabled.
            if (_sceneData.leftAnim.enabled)
            {
                _sceneData.leftAnim.Update(Time.deltaTime);
            }

            // Called every frame; upPopupUsed limits it to one popup per level, and the returned
            // entity is not used here.
            UpgradePopupShow();

            foreach (var idx in _uiDownFilter)
            {
                var component = _uiDownFilter.Get1(idx);
                switch (component.WidgetName)
                {
                    // A press during the Game state adds SlingshotBulbSpawnRandomCmd to the Game
                    // entity; SlingshotReloadSystem treats any such command as the press that
                    // starts charging.
                    case "Down":
                    {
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
                        // The special shot needs the Game state, a full special reload (3 of 5 is
                        // not enough, 5 of 5 is) and a live _botSlingshotView.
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
                        // This is the continue button GameWinSystem shows on a win; it is hidden
                        // again once pressed.
                        _canvas.gameScreen.ButtonContinue.gameObject.SetActive(false);
                        break;

                    case "InitButton":
                        // Starts the intro animation only in the Lobby state with showGame set.
                        if (_filter.GetEntity(0).Get<Game>().IsState(Game.State.Lobby) &&
                        _filter.GetEntity(0).Get<Game>().showGame)
                        {
                            _gameService.PlayAnimation();
                            // Leaving Lobby here also keeps a second click from restarting the
                            // intro.
                            _filter.Get1(0).SetState(Game.State.Game);
                            _canvas.lobbyScreen.gameObject.SetActive(false);
                            _canvas.gameScreen.gameObject.SetActive(true);
                            Zenrorex.Mobile.Helpers.SetupGameHelper.IsStarted = true;
                            _world.NewEntity().Get<UiGameHelper>().Init(_canvas.gameHelpPopup);
                            // The slingshot and its queue popup, which ReloadLevel hid, appear
                            // only now.
                            SlingshotShow();
                        }
                        break;

                    case "BestRestartButton":
                    case "DebugButtonRestart":
                    case "DebugButtonRestart1":
                        // Reloads the same level: LevelLoadSystem resets the per-level flags and
                        // LevelGroupLoadSystem loads the scene.
                        _world.NewEntity().Get<LevelLoadCurrentCmd>();
                        break;

                    case "BestClaimButtonNoThanks":
                        // Declining the video still goes on to the next level, just without the
                        // ad.
                        _world.NewEntity().Get<LevelNextCmd>();
                        break;

                    case "DebugButtonNext":
                    case "DebugButtonNext1":
                        // On a group's last level the group advances: with maxLevel 10, level 9
                        // raises LevelGroupNextCmd and level 4 raises LevelNextCmd.
                        if (_levelSaves.level >= _config.maxLevel - 1) _world.NewEntity().Get<LevelGroupNextCmd>();
                        else _world.NewEntity().Get<LevelNextCmd>();
                        break;

                    case "BestClaimButtonWatchVideo":
                    {
                        // With no rewarded video loaded the click does nothing. Otherwise the
                        // callback is set before the ad shows, so completing the ad loads the next
                        // level.
                        if (_appLovin.RewardedAdVideoLoaded)
                        {
                            _appLovin.RewardedAdVideoCallback = (a, b) => _world.NewEntity().Get<LevelNextCmd>();
                            _appLovin.ShowRewarded();
                        }
                        break;
                    }

                    case "S_ToMenuButton":
                    {
                        _canvas.settingsScreen.gameObject.SetActive(false);
                        // Going back to the menu turns the top UI buttons on again.
                        _gameService.TopUiButtonState(true);
                        break;
                    }

                    case "S_CloseButton":
                    {
                        _canvas.settingsScreen.gameObject.SetActive(false);
                        // Closing the settings also turns the debug button off.
                        _gameService.DebugButtonActive = false;
                        break;
                    }
                }
            }

            foreach (var idx in _doorDestroyFilter)
            {
                var component = _doorDestroyFilter.Get1(idx);
                var doorPosX = component.door.transform.parent.localPosition.x;
                // Each fallen door counts toward level progress before the slingshot is rebuilt;
                // the new slingshot is created charged, so it can fire at once.
                _levelSaves.DestroyedDoorCount++;
                _gameService.UpdateCurrentLevelProgress();
                _doorDestroyFilter.GetEntity(idx).Destroy();
                SlingshotCreate();
            }

            foreach (var idx in _enemyAllDeadFilter)
            {
                // An all-enemies-dead event marks the Game entity as won; GameWinSystem consumes
                // it. The reward flies from the win screen to the counter once per level.
                _filter.GetEntity(0).Get<GameWin>().reward = _config.level.reward;
                // ReloadLevel and LevelLoadSystem clear itemReward, so the coins fly once per
                // level even if the event repeats.
                if (!_levelSaves.itemReward)
                {
                    _levelSaves.itemReward = true;
                    // The reward point's world position is converted into hudRoot's local space
                    // for the coin particles.
                    _world.AddCoinsParticle(_config.level.reward, _sceneData.hudRoot.InverseTransformPoint(_canvas.winScreen.GetRewardPoint(0).position), CoinsAddOfWorldCmd.Space.CameraCanvas);
                }
                _enemyAllDeadFilter.GetEntity(idx).Destroy();
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float dis = 100000;
            // A TargetIndex of -1 turns tap targeting off; only a tap aims, not a hovering cursor.
            if (_levelSaves.TargetIndex != -1 && Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out RaycastHit hit, dis, _sceneData.LootLayer, QueryTriggerInteraction.Collide))
            {
                foreach (var idx in _filter)
                {
                    // The hit's TargetView supplies its bound entity, whose internal id is stored
                    // negated, so an id of 7 becomes -7.
                    _levelSaves.TargetIndex = -hit.transform.GetComponentInParent<TargetView>().BindedEntity.GetInternalId();
                    
                    _gameService.rightTapToDestroy = true;
                    
                    // The hit point goes to the Game entity as RightTapToDestroyCmd, alongside the
                    // rightTapToDestroy flag.
                    _filter.GetEntity(idx).Get<RightTapToDestroyCmd>().pos = hit.point;
                }
            }
        }

        private void WavePointsCreate()
        {
            foreach (var view in _sceneData.enemyWavePoints)
            {
                // Only active wave points get an entity; CharacterDestroySystem reads their
                // remaining counts to decide a win.
                if (!view.isActive) continue;
                var entity = _world.NewEntity();
                ref var wavePoint = ref entity.Get<WavePoint>();
                wavePoint.Init(_levelSaves.level, view);
                wavePoint.subItems = view.list;
                wavePoint.needInit = true;
                entity.Get<WavePointView>().instance = view;
            }
        }

        /// <summary>
        /// Opens the upgrade popup once per level, in the lobby, from the level the config allows.
        /// </summary>
        private Leopotam.Ecs.EcsEntity UpgradePopupShow()
        {
            ref var game = ref _filter.Get1(0);
            if (game.IsState(Game.State.Lobby) && !_levelSaves.upPopupUsed && _config.upgradePopupConfig.CanShow(_levelSaves.level))
            {
                _levelSaves.upPopupUsed = true;
                game.upgradePopupEntity = _world.NewEntity();
                game.upgradePopupEntity.Get<UiUpgradeShowCmd>();
            }
            // Returns the popup entity just made, or the one stored earlier in the level (default
            // when none was made).
            return game.upgradePopupEntity;
        }

        private void BannerShow()
        {
            // The banner key comes from the current platform's ad config; ReloadLevel calls this
            // on every level set-up.
            var bannerKey = _config.adsConfig.applovin.GetCurrentPlatform().bannerKey;
            MaxSdk.CreateBanner(bannerKey, MaxSdkBase.BannerPosition.BottomCenter);
            MaxSdk.ShowBanner(bannerKey);
        }

        private void AnalyticsLevelStart()
        {
            // Analytics numbers levels from one, so a saved level of 0 is reported as 1.
            _analyticsService.LevelStart(_levelSaves.level + 1);
        }

        private void SlingshotHide()
        {
            // The view and the queue popup are hidden and shown together.
            _sceneData.slingshotView.gameObject.SetActive(false);
            _canvas.slingshotQueuePopup.gameObject.SetActive(false);
        }

        private void SlingshotShow()
        {
            _sceneData.slingshotView.gameObject.SetActive(true);
            _canvas.slingshotQueuePopup.gameObject.SetActive(true);
        }

        /// <summary>
        /// Replaces the level's slingshot entity with a loaded one on the scene's slingshot view, and
        /// its queue popup's entity with one on the canvas's popup.
        /// </summary>
        private Leopotam.Ecs.EcsEntity SlingshotCreate()
        {
            ref var game = ref _filter.Get1(0);
            // Destroying the previous slingshot, and below the previous queue entity, keeps a
            // door-fall rebuild from leaving two of each.
            game.slingshotEntity.Destroy();
            var entity = _world.NewEntity();
            entity.Get<Slingshot>().Init(_sceneData.slingshotView);
            ref var cameraControll = ref entity.Get<CameraControll>();
            cameraControll.View = Camera.main;
            cameraControll.position = _sceneData.cameraTransform.position;
            // Control type A gets SlingshotControllA; any other value gets SlingshotControllB.
            if (_config.playerControllType == PlayerControllType.A) entity.Get<SlingshotControllA>();
            else entity.Get<SlingshotControllB>();
            ref var queue = ref entity.Get<SlingshotQueue>();
            // Fresh lists, so nothing carries over from the slingshot just destroyed.
            queue._list = new System.Collections.Generic.List<SlingshotQueue.Item>();
            queue.ids = new System.Collections.Generic.List<int>();
            entity.Get<SlingshotProjectiles>().Views = new System.Collections.Generic.List<SlingshotProjectile>
            {
                ProjectileCreate(BulletTypes.Boomerang, _config.Boomerang),
                ProjectileCreate(BulletTypes.Rock, _config.StonePpefab),
                ProjectileCreate(BulletTypes.Character, _sceneData.slingshotView.characterRagdollPrefab.gameObject)
            };
            // The projectiles are listed in the order the saved queue shoots them in turn, and the
            // queue shows each by its lock item.
            foreach (var projectile in entity.Get<SlingshotProjectiles>().Views)
            {
                // Character maps to the Unit lock item, Rock to Stone, and any other type (here
                // the boomerang) to Arrow.
                var type = projectile.Type == BulletTypes.Character ? PlayerLockItemConfig.Type.Unit : projectile.Type == BulletTypes.Rock ? PlayerLockItemConfig.Type.Stone : PlayerLockItemConfig.Type.Arrow;
                // Array.Find returns null when no lock item has that type, so such a queue item
                // has no lock item.
                queue.Add(new SlingshotQueue.Item { lockItem = System.Array.Find(_config.playerExperience.lockItems, x => x.type == type) });
            }
            entity.Get<SlingshotQueueCreate>().View = _sceneData.slingshotView;
            // Charged lets the first shot go without waiting for a reload.
            entity.Get<Charged>();
            game.slingshotEntity = entity;
            game.slingshotQueueEntity.Destroy();
            game.slingshotQueueEntity = _world.NewEntity();
            ref var popup = ref game.slingshotQueueEntity.Get<UiSlingshotQueuePopup>();
            popup.Init(_canvas.slingshotQueuePopup);
            // The popup view needs at least three slot icons, for the previous, current and next
            // projectiles.
            popup.prevInIcon = popup.view.slotIcons[0].GetComponent<IconView>();
            popup.currentIcon = popup.view.slotIcons[1].GetComponent<IconView>();
            popup.nextInQueueIcon = popup.view.slotIcons[2].GetComponent<IconView>();
            // The popup's own image keeps its look; its bar shows the reload.
            popup.reloadImage = popup.view.GetComponent<UnityEngine.UI.Image>();
            popup.notChargedColor = popup.reloadImage.color;
            // Both cooldown sprites start as the image's current sprite.
            popup.background8fps1Cooldown = popup.background8fps1CooldownActive = popup.reloadImage.sprite;
            return entity;
        }

        /// <summary>
        /// A hidden projectile of the slingshot, from the pool its flight ends in.
        /// </summary>
        private SlingshotProjectile ProjectileCreate(BulletTypes type, GameObject prefab)
        {
            var view = _poolService.projectile.Instantiate(prefab);
            view.SetActive(false);
            return new SlingshotProjectile { Type = type, View = view };
        }

        private void InitUi()
        {
            _canvas.SetLevelText(_levelSaves.GetLevelForText().ToString());
            _canvas.lobbyScreen.gameObject.SetActive(true);
            _canvas.gameScreen.gameObject.SetActive(false);
            _canvas.winScreen.gameObject.SetActive(false);
            _canvas.failScreen.SetActive(false);
            _world.NewEntity().Get<UILevelGroupPopup>();
            _world.NewEntity().Get<GdrpCheckShowCmd>();
        }
        
        /// <summary>
        /// Sets the saved level up in the lobby: its door, wave points and hidden slingshot, the
        /// offers and tutorials.
        /// </summary>
        private void ReloadLevel()
        {
            // A new Game entity is made for each level set-up. It starts in Lobby with showGame
            // set, which InitButton requires, and its start time feeds the win and fail durations.
            ref var game = ref _world.NewEntity().Get<Game>();
            game.SetState(Game.State.Lobby);
            game.showGame = true;
            game.startTime = Time.time;
            _levelSaves.itemReward = false;
            // The door comes first: SpecialUnitButtonShow below flies to its position, and
            // EyeArea2System aims door-only eyes at the doorTarget set there.
            CreateDoor();
            WavePointsCreate();
            // The slingshot is built and then hidden until InitButton shows it.
            SlingshotCreate();
            SlingshotHide();
            _gameService.UpdateCurrentLevelProgress();
            AnalyticsLevelStart();
            BannerShow();
            SpecialUnitButtonShow();
            SpecialUnitButtonTutorialCreate();
            TapToStartTutorialCreate();
        }

        private void CreateDoor()
        {
            var entity = _world.NewEntity();
            entity.Get<Door>();
            // Both Init values are the scene's door health; DamageSystem lowers it, and
            // DoorDestroySystem reacts when it reaches zero.
            entity.Get<Health>().Init(_sceneData.doorHealth, _sceneData.doorHealth);
            _gameService.doorTarget = new CharacterTarget { entity = entity, transform = _sceneData.door };
            // The collider map lets a lookup by the door's collider find this entity.
            _gameService.colliders[_sceneData.door.GetComponent<Collider>()] = entity;
            _gameService.levelDoorCount++;
        }

        private void DebugButtonShow()
        {
            // The debug button starts on; S_CloseButton turns it off.
            _gameService.DebugButtonActive = true;
            _gameService.TopUiButtonState(true);
            _gameService.gameDebugWindow.Init(_sceneData.cameraConfig, _world, _canvas.GetComponent<Canvas>(), _sceneData);
        }

        private void SpecialUnitButtonTutorialCreate()
        {
            // The special unit tutorial (starting at state 1) and the button (flying to the door)
            // exist only when the config has the button.
            if (_specUnitConfig.HasSpecialUnitButton) _world.NewEntity().Get<SpecialUnitButtonTutorial>().state = 1;
        }

        private void SpecialUnitButtonShow()
        {
            if (_specUnitConfig.HasSpecialUnitButton) _world.NewEntity().Get<Components.Ui.SpecialUnitButton.Show>().flyToPoint = new[] { _sceneData.door.position };
        }

        private void TapToStartTutorialCreate()
        {
            _world.NewEntity().Get<TapToStartTutorial>();
        }
    }
}
