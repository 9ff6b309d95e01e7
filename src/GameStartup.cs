using Client.Modules.Common;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Systems;
using UnityEngine;
using Client.Systems;
using Client.Systems.LevelGenerate;
using Client.Systems.PlayerBullets;
using Client.Systems.Player;
using Client.Systems.Wall;
using Client.Systems.LevelLogic;
using Client.Systems.Eliminator;
using Client.Systems.StandardSystems;
using Client.Systems.TargetAssistant;
using Client.Systems.Enemy;
using Client.Systems.LevelFailedOrWined;
using Exploder;
using Modules.Components;
using Modules.Configs;
using Modules.Systems;
using Modules.StaticData;

namespace Client {
    /// <summary>
    /// Builds the ECS world and systems on Start, runs every system each Update and tears
    /// everything down in OnDestroy.
    /// </summary>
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
        private static PoolService poolService;
        private static TrailService trailService;
        void Start () {
            _world = new EcsWorld ();
            _systems = new EcsSystems (_world);
            var data = sceneData;
            var tmpID = 1;
            // Systems run each frame in the order they are added. BulletsSystem,
            // LevelGeneratorSystem and EnemyDamageSystem all receive the same tmpID value.
            _systems.Add(new BulletsSystem(tmpID, data));
            _systems.Add(new LevelGeneratorSystem(tmpID, data));
            _systems.Add(new PlayerInputSystem(data));
            _systems.Add(new BulletSpawnSystem(data));
            _systems.Add(new BulletCleanerSystem(data));
            _systems.Add(new EnemyBulletColliderCheckSystem(data));
            _systems.Add(new AddUniteSystem(data));
            _systems.Add(new UniteMoveSystem(data));
            _systems.Add(new WallColliderCheckSystem(data));
            _systems.Add(new WallDamageSystem(data));
            _systems.Add(new EliminatorSystem(data));
            _systems.Add(new LevelFinishSystem(data));
            _systems.Add(new AddMoneySystem(data));
            _systems.Add(new TargetAssistantSystem(data));
            _systems.Add(new EnemySpawnSystem(data));
            _systems.Add(new ChasePlayerSystem(data));
            _systems.Add(new EnemyDamageSystem(data, tmpID));
            _systems.Add(new UnitDamageSystem(data));
            _systems.Add(new LevelIsFailedSystem(data));
            _systems.Add(new UiFinishScreenSystem(data));
            _systems.Add(new UnitRigidChange(data));

            // Injection must come before Init. Each system then gets these instances in fields of
            // the matching type, so all systems share one MoneyService, one PlayerUpgradeService
            // and one config.
            _systems.Inject(canvasView);
            _systems.Inject((MoneyService)data.playerMoney);
            _systems.Inject(new PlayerUpgradeService(data));
            _systems.Inject(config);

            // Registered after every system, so these components are removed only at the end of a
            // frame's run, and each system above sees them once.
            _systems.OneFrame<OnDestroyEntityComponent>();
            _systems.OneFrame<ApplyDamageToUnitComponent>();
            _systems.OneFrame<UnitRigidChangeDirtySignal>();

            _systems.Init();

        }
        private void OnApplicationFocus (bool focus) {
        }
        void OnApplicationQuit () {

        }

        void Update () {
            // process systems on each frame.
            _systems.Run ();
        }

        /// <summary>
        /// Systems are destroyed before the world they use. The pool services are static and may be
        /// unset, so they are called only if present.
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
