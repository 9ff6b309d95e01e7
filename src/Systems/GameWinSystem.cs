/*
 * Finishes a won level once GameSystem has put GameWin on the Game entity. It blurs the view and
 * shows the continue button and the win screen with its reward and progress bar. It also records
 * experience and the unlock to show, plays the win effect and reports the duration. Leaving the
 * Game state stops CharacterDestroySystem's win and fail checks, and deleting GameWin makes this
 * run once per win.
 */
#region

using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

#endregion

namespace Client.Systems
{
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
                _filter.Get1(idx).SetState(Game.State.None);

                // The win screen's bar fills from the won level's place in its group to the next.
                var task = UIManager.Instance.task;
                task.total = _config.maxLevel;
                // Example: with maxLevel 10 and a saved level of 23, the bar goes from 3 to 4 out
                // of 10.
                task.beforeCurrent = _levelSaves.level % _config.maxLevel;
                task.current = task.beforeCurrent + 1;
                _canvas.winScreen.gameObject.SetActive(true);
                _canvas.winScreen.SetRewardText(_filter.Get2(idx).reward.ToString());
                _canvas.winScreen.BarProcessStart();
                ShowUnlock(_levelSaves.level + 1);
                _canvas.PlayWinFx();

                _analyticsService.LevelFinish(true, Time.time - _filter.Get1(idx).startTime);

                // remove component
                entity.Del<GameWin>();
            }
        }

        /// <summary>
        /// The won level's experience goes to the saves; once it is enough, the level's lock item
        /// unlocks. The win screen shows that item.
        /// </summary>
        private void ShowUnlock(int level)
        {
            var experienceConfig = _config.playerExperience;
            // Past the last entry of experiencePerLevel nothing is added, and the win screen keeps
            // the unit it showed before.
            if (level > experienceConfig.experiencePerLevel.Length) return;

            // The unlock mask is created on first use, with one flag per lock item.
            _playerSaves.unlockPosMask ??= new bool[experienceConfig.lockItems.Length];
            var result = PlayerSavesExtension.AddPlayerExperience(_playerSaves, experienceConfig, level);

            if (result.isSuccess)
            {
                // A successful gain unlocks the item and raises experienceLevel; either way, the
                // item at currentUnlockItemId is shown.
                _playerSaves.unlockPosMask[result.currentUnlockItemId] = true;
                _playerSaves.experienceLevel++;
            }

            var item = experienceConfig.lockItems[result.currentUnlockItemId];
            _canvas.winScreen.unitSprite = item.sprite;
            _canvas.winScreen.unitSpriteBackground = item.spriteBackground;
            _canvas.winScreen.unitLabelText = item.textForWinScreen;
        }
    }
}
