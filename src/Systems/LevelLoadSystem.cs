/*
 * Resets the per-level save flags for each level command and passes the command on. Next level
 * advances the saved level and raises LevelGroupNextCmd. Reloading the current level raises
 * LevelGroupLoadCurrentCmd, and a load raises LevelGroupLoadCmd. ValidateLevelSeq builds a full
 * level order from a given sequence.
 */
#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine.SceneManagement;

#endregion

namespace Client.Systems
{
    internal sealed class LevelLoadSystem : IEcsRunSystem
    {
        private EcsFilter<LevelNextCmd> _nextFilter = null;
        private EcsFilter<LevelLoadCurrentCmd> _loadCurrentFilter = null;
        private EcsFilter<LevelLoadCmd> _loadFilter = null;
        private EcsWorld _world = null;
        private LevelConfig _levelConfig = null;
        private LevelSaves _levelState = null;
        private SaveService _saveService = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _nextFilter)
            {
                _levelState.rebootCount = 0;
                _levelState.itemReward = false;
                _levelState.reachedEnding = false;
                _levelState.watchedEnding = false;
                _levelState.passedEnding = false;
                _levelState.upPopupUsed = false;
                _levelState.nextLevelPopupUsed = false;
                _levelState.DestroyedDoorCount = 0;
                _levelState.rateEnd = false;
                // Only next level clears the door count and rateEnd and moves the level on by one.
                _levelState.level++;
                _world.NewEntity().Get<LevelGroupNextCmd>();
            }

            // Reloading the current level keeps the ending flags and the door count.
            foreach (var idx in _loadCurrentFilter)
            {
                _levelState.rebootCount = 0;
                _levelState.itemReward = false;
                _levelState.upPopupUsed = false;
                _levelState.nextLevelPopupUsed = false;
                _world.NewEntity().Get<LevelGroupLoadCurrentCmd>();
            }

            foreach (var idx in _loadFilter)
            {
                _levelState.rebootCount = 0;
                _levelState.itemReward = false;
                _levelState.reachedEnding = false;
                _levelState.watchedEnding = false;
                _levelState.passedEnding = false;
                _levelState.upPopupUsed = false;
                _levelState.nextLevelPopupUsed = false;
                _world.NewEntity().Get<LevelGroupLoadCmd>();
            }
        }

        public static int[] ValidateLevelSeq(int[] seq, int levelMax)
        {
            var result = new System.Collections.Generic.List<int>();
            foreach (var level in seq)
            {
                // Out-of-range and repeated levels are dropped, and each first occurrence keeps
                // its place.
                if (level >= 0 && level < levelMax && !result.Contains(level)) result.Add(level);
            }

            for (var level = 0; level < levelMax; level++)
            {
                // Missing levels follow in ascending order: seq {3, 7, 3, -1, 1} with levelMax 5
                // gives {3, 1, 0, 2, 4}, and an empty seq gives 0 to levelMax - 1.
                if (!result.Contains(level)) result.Add(level);
            }

            return result.ToArray();
        }
    }
}
