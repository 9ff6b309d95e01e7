#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine.SceneManagement;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Saves progress on next level and turns next or reload commands into one load command, which
    /// loads the game scene again.
    /// </summary>
    internal sealed class LevelGroupLoadSystem : IEcsRunSystem
    {
        private EcsFilter<LevelNextCmd> _nextFilter = null;
        private EcsFilter<LevelLoadCurrentCmd> _loadCurrentFilter = null;
        private EcsFilter<LevelLoadCmd> _loadFilter = null;
        private EcsFilter<LevelGroupNextCmd> _groupNextFilter = null;
        private readonly EcsWorld _world = null;
        private LevelSaves _levelState = null;
        private LevelGroupConfig _levelGroupConfig = null;
        private SaveService _saveService = null;
        private SceneData _sceneData = null;

        void IEcsRunSystem.Run()
        {
            var levelNext = !_nextFilter.IsEmpty();
            foreach (var idx in _nextFilter)
            {
                // The index is saved before loading so a restart resumes on the new level.
                _saveService.SaveLevel(_levelState.level);
                _world.NewEntity().Get<LevelLoadCmd>();
                // Destroying the command entity keeps it from firing again next frame.
                _nextFilter.GetEntity(idx).Destroy();
            }

            foreach (var idx in _loadCurrentFilter)
            {
                _world.NewEntity().Get<LevelLoadCmd>();
                _loadCurrentFilter.GetEntity(idx).Destroy();
            }

            // A next level's group next is loaded above; one raised alone (the debug next on the
            // group's last level) goes on to the following level as a next does.
            foreach (var idx in _groupNextFilter)
            {
                if (!levelNext) _world.NewEntity().Get<LevelNextCmd>();
                _groupNextFilter.GetEntity(idx).Destroy();
            }

            // The game scene is loaded again and sets the saved level up.
            foreach (var idx in _loadFilter)
            {
                _loadFilter.GetEntity(idx).Destroy();
                SceneManager.LoadScene(_sceneData.sampleSceneId);
            }
        }
    }
}
