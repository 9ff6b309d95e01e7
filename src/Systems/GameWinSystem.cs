#region

using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Shows the win blur and continue button, then reports level analytics.
    /// </summary>
    internal sealed class GameWinSystem : IEcsRunSystem
    {
        private EcsFilter<Game, GameWin> _filter = null;
        private EcsFilter<EcsUiClickEvent> _clickFilter = null;
        private EcsWorld _world = null;
        private AppLovin _appLovin = null;
        private PlayerSaves _playerSaves = null;
        private LevelSaves _levelSaves = null;
        private CanvasView _canvas = null;
        private Config _config = null;
        private AnalyticsService _analyticsService = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                _canvas.gameScreen.ViewportBlur.gameObject.SetActive(true);
                _canvas.gameScreen.ButtonContinue.gameObject.SetActive(true);

                // Saved index is zero-based while analytics is one-based: index 4 reports level 6
                // started.
                _analyticsService.LevelFinish(true, Time.time - _filter.Get1(idx).startTime);
                _analyticsService.LevelStart(_levelSaves.level + 2);

                // remove component
                entity.Del<GameWin>();
            }
        }
    }
}
