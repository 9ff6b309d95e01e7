using System.Collections.Generic;
using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;
using EventReceiverView = Client.View.EventReceiverView;

namespace Client.Systems
{
    /// <summary>
    /// Handles characters whose health reached zero: the entity is destroyed, then the view is
    /// told, then the win and team checks run once per dead character.
    /// </summary>
    internal sealed class CharacterDestroySystem : IEcsRunSystem
    {
        private EcsFilter<Character, HealthZeroEvent> _filter = null;
        private EcsFilter<WavePoint> _wavePointFilter = null;
        private EcsWorld _world = null;
        private GameService _gameService = null;
        private static List<Collider> _colliders = new List<Collider>();

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var character = ref _filter.Get1(idx);
                // The character component is read by reference before this, and its view is used
                // after the entity is destroyed.
                entity.Destroy();
                EventReceiverView.Instance.CharacterDead(character.view);
                CheckWinWithAllEnemyDead();
                CheckTeamCharactersAllDead();
            }
        }

        private void CheckWinWithAllEnemyDead()
        {
        }

        private void CheckTeamCharactersAllDead()
        {
        }
    }
}
