#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Turns a one-shot EyeArea2 detection into an attack or search alert for characters not yet
    /// aggressive.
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

                switch (eyeArea.type)
                {
                    case EyeAreaType.Attack:
                        // Already aggressive characters ignore further detections.
                        if (!character.aggressive) _gameService.DetectAttack(entity);
                        break;

                    case EyeAreaType.Search:
                        if (!character.aggressive) _gameService.DetectSearch(entity);
                        break;
                }

                // remove component
                entity.Del<EyeArea2>();
            }
        }
    }
}
