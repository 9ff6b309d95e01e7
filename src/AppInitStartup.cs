using System.Collections;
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
        }

        void Update()
        {
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// An iterator; nothing in it runs unless it is started as a coroutine.
        /// </summary>
        private IEnumerator LevelLoadProcess()
        {
            return null;
        }
    }
}
