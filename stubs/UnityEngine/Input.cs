// Stand-in for UnityEngine's Input (Unity is not on this machine): the host sets the pointer; presses and releases between frames show as Down/Up in the next frame.
namespace UnityEngine
{
    public static class Input
    {
        private static bool _held;
        private static bool _pressedSince;
        private static bool _releasedSince;
        private static bool _down;
        private static bool _up;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && _held;

        public static bool GetMouseButtonDown(int button) => button == 0 && _down;

        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !_held)
            {
                _pressedSince = true;
            }
            if (!pressed && _held)
            {
                _releasedSince = true;
            }
            _held = pressed;
        }

        internal static void BeginFrame()
        {
            _down = _pressedSince;
            _up = _releasedSince;
            _pressedSince = _releasedSince = false;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            _held = _pressedSince = _releasedSince = _down = _up = false;
        }
    }
}
