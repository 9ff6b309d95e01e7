// Stand-in for UnityEngine's IMGUI (GUI, GUILayout, GUIStyle...; Unity is not on this machine): nothing is drawn; controls answer the presses and text the host fed in.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }

        public int fontSize { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle textField { get; } = new GUIStyle();
    }

    // Sizes only matter on screen, so an option carries nothing here.
    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        private static readonly HashSet<string> _pressed = new HashSet<string>();
        private static readonly HashSet<string> _armed = new HashSet<string>();
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>();
        private static int _passFrame = -1;
        private static string _lastLabel;

        public static GUISkin skin { get; } = new GUISkin();

        // Host side: the button (or toggle) with this label answers "pressed" once in the next pass.
        public static void PressButton(string label) => _pressed.Add(label);

        // Host side: the next text field drawn right after this label returns the value.
        public static void SetText(string controlLabel, string value) => _texts[controlLabel] = value;

        // For EngineLoop.Reset: a new run starts with no pass, press or text left over.
        internal static void Reset()
        {
            _pressed.Clear();
            _armed.Clear();
            _texts.Clear();
            _passFrame = -1;
            _lastLabel = null;
        }

        private static void EnterPass()
        {
            if (_passFrame == Time.frameCount)
            {
                return;
            }
            _passFrame = Time.frameCount;
            _armed.Clear();
            _armed.UnionWith(_pressed);
            _pressed.Clear();
            _lastLabel = null;
        }

        internal static void Draw(string label)
        {
            EnterPass();
            _lastLabel = label;
        }

        internal static bool TakePress(string label)
        {
            EnterPass();
            return _armed.Remove(label);
        }

        internal static string TakeText(string current)
        {
            EnterPass();
            return _lastLabel != null && _texts.Remove(_lastLabel, out var value) ? value : current;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => Button(text, GUI.skin.button, options);

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Draw(text);
            return GUI.TakePress(text);
        }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Draw(text);
            return GUI.TakePress(text) ? !value : value;
        }

        public static void Label(string text, params GUILayoutOption[] options) => Label(text, GUI.skin.label, options);

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw(text);

        public static string TextField(string text, params GUILayoutOption[] options) => TextField(text, GUI.skin.textField, options);

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.TakeText(text);

        // Layout groups only arrange on screen; with nothing drawn they have no effect.
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

    }
}
