#region
using Client.Components;
using Leopotam.Ecs;
using Client.View;
using UnityEngine;
#endregion

namespace Client.Systems
{
    /// <summary>
    /// Runs creation of slingshot characters first, then their per-frame update.
    /// </summary>
    internal sealed class CharacterOfSlingshotSystem: IEcsRunSystem
    {
        private EcsWorld _world;
        private SceneData _sceneData;
        private GameService _gameService;
        private Config _config;
        private PoolService _poolService;
        private TrailService _trailService;
        private PlayerUpgradeService _playerUpgradeService;
        private EcsFilter<CharacterOfSlingshotCreate> _createFilter;
        private EcsFilter<CharacterOfSlingshot> _filter;
        
        void IEcsRunSystem.Run()
        {
            // Create runs before Update so characters made this frame are updated in the same
            // frame.
            Create();
            Update();
        }

        private void Create()
        {
        }

        private void Update()
        {
        }
        
        private void SpawnCharacter(CharacterView prefab, in Vector3 position, in Quaternion rotation)
        {
        }
    }
}
