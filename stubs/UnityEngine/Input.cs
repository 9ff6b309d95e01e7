// Stand-in for UnityEngine's Input (Unity is not on this machine): the host sets the pointer and whether it is held.
namespace UnityEngine
{
    public static class Input
    {
        private static bool _held;
        private static int _downFrame = -1;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && _held;

        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && _downFrame == Time.frameCount;

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !_held) _downFrame = Time.frameCount + 1;
            _held = pressed;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            _held = false;
            _downFrame = -1;
        }
    }
}
