using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the objects that the Unity scenes and their assets would hold.
    /// </summary>
    public static class Scenes
    {
        public static readonly string[] Names = { "Init", "Game" };

        public static string Current { get; private set; }

        public static void Build(string name)
        {
            Current = name;
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
        }
    }
}
