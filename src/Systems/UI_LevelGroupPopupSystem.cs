/*
 * Fills the level group popup when a UILevelGroupPopup entity appears, then shows the popup and
 * destroys the entity so it is built once per request. Cell j stands for level level + j + 1 and
 * counts as a boss level when that number is a multiple of 10. With level 7 the cells are 8 to 12,
 * and the third is a boss.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class UI_LevelGroupPopupSystem : IEcsRunSystem {
        readonly EcsFilter<UILevelGroupPopup> _filter;
        readonly EcsWorld _world;

        readonly CanvasView _canvas;
        readonly LevelGroupConfig _levelGroupConfig;
        readonly LevelSaves _levelState;

        void IEcsRunSystem.Run() {
            foreach (var i in _filter) {
                ref var c = ref _filter.Get1(i);

                var level = _levelState.level;

                for (var j = 0; j < _canvas.levelGroupPopup.Cells.Length; j++) {
                    var levelGroupPopupCell = _canvas.levelGroupPopup.Cells[j];
                    
                    var cellLevel = level + (j+1);
                    var isBossLevel = cellLevel % 10 == 0;
                    
                    // The background index comes from the current level, not the cell level, so
                    // all cells share one background.
                    var groupSpriteId = GetGroupSpriteId(level, _levelGroupConfig);
                    
                    var bgGroupSprite = _levelGroupConfig.BgGroupsSprite[groupSpriteId];
                    
                    levelGroupPopupCell.Sprite.sprite = GetCellIcon(j, cellLevel, isBossLevel);
                    levelGroupPopupCell.Filter.color = GetCellColor(j, cellLevel);
                    levelGroupPopupCell.BgSprite.sprite = bgGroupSprite;
                }

                _canvas.levelGroupPopup.gameObject.SetActive(true);
                
                _filter.GetEntity(i).Destroy();
            }
        }

        int GetGroupSpriteId(int level, LevelGroupConfig config) {
            var groupCount = config.GroupCount;
            var totalWorlds = config.TotalWorlds;
            
            // Integer arithmetic throughout. With 5 groups and 4 worlds the cycle is 20 levels, so
            // level 47 gives 7 / 10 = 0 and level 35 gives 15 / 10 = 1. The result must be a valid
            // index into BgGroupsSprite.
            var spriteIndex = level % (groupCount * totalWorlds) / 10;

            return spriteIndex;
        }
        
        Sprite GetCellIcon(int i, int cellLevel, bool isBossLevel) {
            // The fifth cell always shows LastLevel, even on a boss level.
            if (i != 4) {
                return isBossLevel ? _levelGroupConfig.cellBossIcon : _levelGroupConfig.NextLevel;
            }

            return _levelGroupConfig.LastLevel;
        }
        
        Color GetCellColor(int i, int cellLevel) {
            var cellColor = _levelGroupConfig.nextColor;
            
            // Only the first cell gets the current colour; every other cell gets the next colour.
            if (i <= 0) {
                cellColor = _levelGroupConfig.currentColor;
            }

            return cellColor;
        }
    }
}
