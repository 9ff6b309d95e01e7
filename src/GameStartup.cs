/*
 * Builds and runs the game scene's ECS world. Start creates the world, the pools, the trail
 * service and a GameService that holds per-scene state. It then adds the systems in a fixed order,
 * injects services, configs and saves, and marks the one-frame components before calling Init.
 * Update runs every system once per frame. OnDestroy tears down the systems, then the pool and
 * trail services, then the world. The save service writes to disk when the app loses focus and
 * when it quits.
 */
using Client.Components;
using Cyvazo;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Systems;
using UnityEngine;
using Client.Systems;

namespace Client {
    public sealed class GameStartup : MonoBehaviour {
        [SerializeField]
        public SceneData sceneData;
        [SerializeField]
        public Config config;
        [SerializeField]
        public CanvasView canvasView;
        [SerializeField]
        public EcsUiEmitter uiEmitter;
        private EcsWorld _world;
        private EcsSystems _systems;
        /// <summary>
        /// Static, so every GameStartup shares whichever pool and trail services the most recent
        /// Start created.
        /// </summary>
        private static PoolService poolService;
        private static TrailService trailService;
        void Start () {
            _world = new EcsWorld ();
            _systems = new EcsSystems (_world);
            var data = sceneData;
            var saves = Service<SaveService>.Get();
            // Four separate Pool objects, so ragdolls, projectiles, fx and temporary items keep
            // their own prefab-to-container maps.
            poolService = new PoolService { ragdollPool = new Pool(), projectile = new Pool(), fx = new Pool(), tempItemsObjectPool = new Pool() };
            trailService = new TrailService();
            // The team lists and the collider map start empty each time Start runs. The collider
            // map lets code turn a physics Collider back into the EcsEntity that owns it.
            var gameService = new GameService {
                teamATransforms = new System.Collections.Generic.List<Transform>(),
                teamBTransforms = new System.Collections.Generic.List<Transform>(),
                colliders = new System.Collections.Generic.Dictionary<Collider, EcsEntity>(),
                gameDebugWindow = data.debugWindow,
                cameraContainer = data.cameraTransform.GetComponent<CameraContainer>(),
                deltaPeriod = 0.1f,
                sceneData = data,
                canvas = canvasView,
                saveDatas = saves,
            };
            // UpdateMoneyText writes to this canvas, so it must be set before any system asks the
            // money service to refresh the coin labels.
            saves.moneyService.canvas = canvasView;
            // Systems run each frame in the order they are added: input and UI, game flow,
            // slingshot, projectiles, AI, damage, death, waves, coins, UI, level loading.
            _systems.Add(new UiClickRouterSystem());
            _systems.Add(new GdrpSystem());
            _systems.Add(new SpecialUnitButtonTutorialSystem(SpecialUnitButtonTutorialSystem.Type.ClickInterceptor));
            _systems.Add(new TapToStartTutorialSystem());
            _systems.Add(new GameSystem());
            _systems.Add(new SlingshotControllASystem());
            _systems.Add(new SlingshotControllBSystem());
            _systems.Add(new SlingshotReloadSystem());
            _systems.Add(new SlingshotCreateProjectineSystem());
            _systems.Add(new SlingshotShotSystem());
            // Both queue passes share one system type. Since UpdateQueueAfterShot is added first,
            // the queue is updated after a shot before Create runs in the same frame.
            _systems.Add(new SlingshotQueueSystem(SlingshotQueueSystem.Method.UpdateQueueAfterShot));
            _systems.Add(new SlingshotQueueSystem(SlingshotQueueSystem.Method.Create));
            _systems.Add(new SlingshotProjectileUpdateSystem());
            _systems.Add(new SlingshotProjectilesSystem());
            _systems.Add(new ArrowSystem());
            _systems.Add(new ArrowRemoveSystem());
            _systems.Add(new ProjectileStoneSystem());
            _systems.Add(new CharacterOfSlingshotSystem());
            _systems.Add(new EyeAreaCollisionSystem());
            _systems.Add(new EyeArea2System());
            _systems.Add(new AiSystem());
            _systems.Add(new AiAttackSystem());
            _systems.Add(new AiRemouteAttackSystem());
            _systems.Add(new AiBardSystem());
            _systems.Add(new CharacterIncreaseDamageAbilitySystem());
            _systems.Add(new CharacterIncreaseDamageBuffSystem());
            _systems.Add(new CharacterDamagePrepareSystem());
            _systems.Add(new DamageSystem());
            _systems.Add(new HealthBarSystem());
            _systems.Add(new CharacterDestroySystem());
            _systems.Add(new CharacterFallSystem());
            _systems.Add(new CharacterDeadRemoveSystem());
            _systems.Add(new CharacterTopFxSystem());
            _systems.Add(new DoorDestroySystem());
            _systems.Add(new WavePointSystem());
            _systems.Add(new WavePointDeleteAllSystem());
            _systems.Add(new CoinsAddOfWorldCmdSystem());
            _systems.Add(new CoinParticlesSystem());
            _systems.Add(new CoinCollectSystem());
            _systems.Add(new GameWinSystem());
            _systems.Add(new UiProgressBarSystem());
            _systems.Add(new UiSlingshotCooldownSystem());
            _systems.Add(new UiSlingshotQueuePopupSystem());
            _systems.Add(new UiSpecialUnitButtonSystem());
            _systems.Add(new UiUpgradePopupSystem());
            _systems.Add(new UiButtonSystem());
            _systems.Add(new UiGameHelperSystem());
            _systems.Add(new UI_LevelGroupPopupSystem());
            _systems.Add(new CameraControllSystem());
            _systems.Add(new DebugSystem());
            _systems.Add(new LevelLoadSystem());
            _systems.Add(new LevelGroupLoadSystem());

            // Each injected object fills system fields of its type when Init runs, so every Inject
            // call has to come before Init. Config and saves are injected whole and also as their
            // sub-objects, so a system can ask for only the part it uses.
            _systems.Inject(canvasView);
            _systems.Inject(saves.moneyService);
            _systems.Inject(new PlayerUpgradeService(data));
            _systems.Inject(config);
            _systems.Inject(data);
            _systems.Inject(gameService);
            _systems.Inject(poolService);
            _systems.Inject(trailService);
            _systems.Inject(saves);
            _systems.Inject(saves.levelSaves);
            _systems.Inject(saves.playerSaves);
            _systems.Inject(saves.upgradeSaves);
            _systems.Inject(saves.netServiceSaves);
            _systems.Inject(config.upgrade);
            _systems.Inject(config.level);
            _systems.Inject(config.playerExperience);
            _systems.Inject(config.levelGroupConfig);
            _systems.Inject(config.upgradePopupConfig);
            _systems.Inject(config.wavePointSharedConfig);
            _systems.Inject(config.specialUnitButtonConfig);
            // These two are fetched from the Service registry rather than built here, like the
            // save service above.
            _systems.Inject(Service<AppLovin>.Get());
            _systems.Inject(Service<AnalyticsService>.Get());
            _systems.InjectUi(uiEmitter);

            // A OneFrame component is removed at this point in the run order, which is after every
            // system added above. An event such as Damage therefore lasts from its creation until
            // the end of the same frame's Run, and systems placed before its producer never see
            // it.
            _systems.OneFrame<HealthZeroEvent>();
            _systems.OneFrame<Damage>();
            _systems.OneFrame<CharacterNavMeshReboot>();
            _systems.OneFrame<CoinsAddOfWorldCmd>();
            _systems.OneFrame<SlingshotShotEvent>();
            _systems.OneFrame<SlingshotBulbSpawnRandomCmd>();
            _systems.OneFrame<SlingshotCreateProjectileCmd>();

            // Init comes last because it depends on the systems, injections and one-frame rules
            // set up above.
            _systems.Init();

        }
        /// <summary>
        /// The saves are written when the app leaves the foreground and when it quits.
        /// </summary>
        private void OnApplicationFocus (bool focus) {
            // Only the loss of focus triggers a save; regaining focus does nothing.
            if (!focus) Service<SaveService>.Get().Save();
        }
        void OnApplicationQuit () {
            Service<SaveService>.Get().Save();
        }

        void Update () {
            // process systems on each frame.
            _systems.Run ();
        }

        /// <summary>
        /// The systems are destroyed first, while the world still exists, and the world is
        /// destroyed last.
        /// </summary>
        void OnDestroy () {
            // destroy systems logical group.
            _systems.Destroy();
            poolService?.PoolInDestroy();
            trailService?.PoolInDestroy();
            // destroy world.
            _world.Destroy ();
        }
    }
}
