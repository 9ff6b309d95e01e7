// Stand-in for UnityEngine.SceneManagement (Unity is not on this machine): a load happens at the end of the frame, destroys the scene's objects and asks the host's builder for the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static string _pending;

        // Set by the host: builds the named scene's objects.
        public static Action<string> sceneBuilder;

        // Set by the host: the scene names by build index.
        public static string[] sceneNames;

        public static void LoadScene(int sceneBuildIndex)
        {
            _pending = sceneNames[sceneBuildIndex];
            Debug.Log("[SceneManager] LoadScene " + _pending);
        }

        internal static void ProcessPendingLoad()
        {
            if (_pending == null)
            {
                return;
            }
            var name = _pending;
            _pending = null;
            EngineLoop.DestroyRoots(true);
            Time.timeSinceLevelLoad = 0f;
            sceneBuilder?.Invoke(name);
        }

        internal static void ResetState() => _pending = null;
    }
}
