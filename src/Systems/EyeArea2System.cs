/*
 * For each character with an EyeArea2, sets the target, lets the eye update it and measures the
 * distance to it. For characters not yet aggressive, it then calls the game service's attack or
 * search detection according to the eye's type. A custom target set elsewhere is kept while it is
 * active, but door-only eyes are given the door again every frame.
 */
#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Keeps each eye's target up to date and turns a sighting into an attack or search alert for
    /// characters not yet aggressive.
    /// </summary>
    internal sealed class EyeArea2System : IEcsRunSystem
    {
        private EcsFilter<Character, EyeArea2> _filter = null;
        private GameService _gameService = null;
        void IEcsRunSystem.Run()
        {
            foreach (int idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var character = ref _filter.Get1(idx);
                ref var eyeArea = ref _filter.Get2(idx);

                // Those that attack only the door see only it; the others see the nearest enemy.
                if (eyeArea.findOnlyDoor)
                {
                    eyeArea.SetCustomTarget(_gameService.doorTarget.transform, _gameService.doorTarget.entity);
                }
                else if (!eyeArea.isCustomTargetActive)
                {
                    var targets = _gameService.GetCharacterTransforms(GameExtension.GetEnemyTeamId(character.teamId));
                    // The search runs over the enemy team's transforms with the character's
                    // position, transform and meeleAttackDistance; a negative index means none was
                    // found.
                    var index = targets.GetMeleeTransform(character.position, character.view.transform, character.view.meeleAttackDistance);
                    eyeArea.target = index < 0 ? null : targets[index];
                    // The target entity comes from the CharacterView on the found transform, or is
                    // EcsEntity.Null when nothing was found.
                    eyeArea.targetEntity = index < 0 ? EcsEntity.Null : targets[index].GetComponent<Client.View.CharacterView>().ecsEntity;
                }

                eyeArea.UpdateTarget();
                // target.position is read next, so distance and detection run only when isNoDead
                // holds after UpdateTarget.
                if (!eyeArea.isNoDead) continue;
                eyeArea.targetDistance = Vector3.Distance(character.position, eyeArea.target.position);

                switch (eyeArea.type)
                {
                    case EyeAreaType.Attack:
                        if (!character.aggressive) _gameService.DetectAttack(entity);
                        break;

                    case EyeAreaType.Search:
                        if (!character.aggressive) _gameService.DetectSearch(entity);
                        break;
                }
            }
        }
    }
}
