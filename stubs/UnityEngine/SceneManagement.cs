// Stand-in for UnityEngine.SceneManagement (Unity is not on this machine): a load happens at the end of the frame, destroys the scene's objects and asks the host's builder for the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static string _pending;

        // Set by the host: builds the named scene's objects.
        public static Action<string> sceneBuilder;

        // Optional names by build index; index i loads the name sceneNames[i], else i.ToString().
        public static string[] sceneNames;

        public static void LoadScene(int sceneBuildIndex)
        {
            _pending = sceneNames != null && sceneBuildIndex >= 0 && sceneBuildIndex < sceneNames.Length
                ? sceneNames[sceneBuildIndex]
                : sceneBuildIndex.ToString();
        }

        public static void LoadScene(string sceneName) => _pending = sceneName;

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
