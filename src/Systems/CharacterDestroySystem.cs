/*
 * Clears away each character whose health reached zero this frame, then decides whether the level
 * is won or lost. The character's transform leaves its team's list, its navigation stops, and a
 * CharacterDeadRemove entity takes over its view for the ragdoll lie-down before the entity is
 * destroyed. An empty enemy list with no wave point left to spawn raises EnemyAllDeadEvent for
 * GameSystem. An empty player list fails the level. Both checks read the Game entity at filter
 * index 0 and act only in the Game state.
 */
using System.Collections.Generic;
using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;
using EventReceiverView = Client.View.EventReceiverView;

namespace Client.Systems
{
    internal sealed class CharacterDestroySystem : IEcsRunSystem
    {
        private EcsFilter<Character, HealthZeroEvent> _filter = null;
        private EcsFilter<WavePoint> _wavePointFilter = null;
        private EcsFilter<Game> _gameFilter = null;
        private CanvasView _canvas = null;
        private AnalyticsService _analyticsService = null;
        private EcsWorld _world = null;
        private GameService _gameService = null;
        private Config _config = null;
        private static List<Collider> _colliders = new List<Collider>();

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                var character = _filter.Get1(idx);
                // Removing the transform first lets both checks below count the team without this
                // character; the last member of an enemy team of one leaves a count of 0.
                _gameService.GetCharacterTransforms(character.teamId).Remove(character.view.transform);
                character.view.navAgent.ResetPath();
                _world.NewEntity().Get<CharacterDeadRemove>().Init(character.view, _config.characters.ragdollLieDownDuration);
                // HideFx gets the entity while it still exists.
                CharacterIncreaseDamageAbilitySystem.HideFx(entity);
                // The character component is copied before this, as its view and team are used
                // after the entity is destroyed.
                entity.Destroy();
                EventReceiverView.Instance.CharacterDead(character.view);
                CheckWinWithAllEnemyDead();
                CheckTeamCharactersAllDead(character.teamId);
            }
        }

        /// <summary>
        /// Once no wave point has enemies left to spawn and none is alive, the level is won.
        /// </summary>
        private void CheckWinWithAllEnemyDead()
        {
            foreach (var idx in _wavePointFilter)
            {
                // Any wave point with enemies still to spawn ends the check; with no wave point at
                // all, only the enemy list decides.
                if (_wavePointFilter.Get1(idx).remaining > 0) return;
            }

            if (_gameFilter.Get1(0).IsState(Game.State.Game) && _gameService.GetCharacterTransforms(Idents.Team.EnemyId).Count == 0)
                _world.NewEntity().Get<EnemyAllDeadEvent>();
        }

        /// <summary>
        /// The player's team losing its last character fails the level.
        /// </summary>
        private void CheckTeamCharactersAllDead(int teamId)
        {
            ref var game = ref _gameFilter.Get1(0);
            // SetState(Fail) below leaves the Game state, so a second player death in the same
            // frame stops here instead of failing the level again.
            if (teamId != Idents.Team.PlayerId || !game.IsState(Game.State.Game) || _gameService.GetCharacterTransforms(teamId).Count > 0) return;
            game.SetState(Game.State.Fail);
            _gameService.isGameRoundLose = true;
            _canvas.failScreen.SetActive(true);
            // The time runs from the start time ReloadLevel stored; a start at 12 s and a failure
            // at 57 s report 45 s.
            _analyticsService.LevelFinish(false, Time.time - game.startTime);
        }
    }
}
