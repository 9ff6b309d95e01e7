// Stand-in for UnityEngine's Input (Unity is not on this machine): the host sets the pointer and whether it is held.
namespace UnityEngine
{
    public static class Input
    {
        private static bool _held;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && _held;

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            _held = pressed;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            _held = false;
        }
    }
}
