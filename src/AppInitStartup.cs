using System.Collections;
using Cyvazo;
using UnityEngine;
using Leopotam.Ecs;
using UnityEngine.SceneManagement;

namespace Client
{
    internal sealed class AppInitStartup : MonoBehaviour
    {
        public Config config;

        private EcsWorld _world;
        /// <summary>
        /// Systems belong to _world and must be destroyed before it on teardown.
        /// </summary>
        private EcsSystems _systems;


        void Start()
        {
            _world = new EcsWorld();
            _systems = new EcsSystems(_world);
            _systems.Init();
            Service<Config>.Set(config);
            Service<AppLovin>.Set(new AppLovin(config.adsConfig));
            StartCoroutine(LevelLoadProcess());
        }

        void Update()
        {
            _systems.Run();
        }

        void OnDestroy()
        {
            _systems.Destroy();
            _world.Destroy();
        }

        /// <summary>
        /// Starts the ads SDK, then the tracking prompt once the SDK has initialized and
        /// NetServicesInit listens for it, waits for the analytics the SDK chain brings up, then
        /// loads the game scene.
        /// </summary>
        private IEnumerator LevelLoadProcess()
        {
            yield return null;
            MaxSdk.InitializeSdk();
            while (!MaxSdk.IsInitialized())
            {
                yield return null;
            }

            AppTrackingTransparency.RequestAuthorization();
            while (AppMetrica.Instance == null)
            {
                yield return null;
            }

            Service<AnalyticsService>.Set(new AnalyticsService(AppMetrica.Instance, Service<SaveService>.Get().levelSaves));
            SceneManager.LoadScene(1);
        }
    }
}
