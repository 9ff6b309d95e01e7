/*
 * Wraps Unity's GUILayout calls with enlarged label, button and text field styles. OnGui lays out
 * whatever the callback draws in one vertical column. The field methods turn a value into text,
 * let the user edit it, and parse it back on every call.
 */
using UnityEngine;

namespace Client {
    public sealed class SampleGuiWindow {
        private GUIStyle _labelStyle;
        private GUIStyle _buttonStyle;
        private GUIStyle _textFieldStyle;
        private bool _isStylesInit;

        public void OnGui(System.Action drawCallback) {
            // GUI.skin can only be read during an OnGUI call, so the styles are built on the first
            // OnGui call and not in a constructor.
            if (!_isStylesInit) {
                StylesInit();
            }

            GUILayout.BeginVertical();
            drawCallback();
            GUILayout.EndVertical();
        }

        private void StylesInit() {
            _labelStyle = new GUIStyle(GUI.skin.label) { fontSize = 30 };
            _buttonStyle = new GUIStyle(GUI.skin.button) { fontSize = 30, fixedHeight = 60 };
            _textFieldStyle = new GUIStyle(GUI.skin.textField) { fontSize = 30, fixedHeight = 60 };
            _isStylesInit = true;
        }

        public bool Button(string name) {
            return GUILayout.Button(name, _buttonStyle);
        }

        public bool Toggle(string name, bool value) {
            // The button style draws the toggle as a large pressable box instead of a small
            // checkbox.
            return GUILayout.Toggle(value, name, _buttonStyle);
        }

        public void Label(string text) {
            GUILayout.Label(text, _labelStyle);
        }

        /// <summary>
        /// Text that is not a number, such as an empty field, reads as 0.
        /// </summary>
        public int IntField(string name, int value) {
            var text = value.ToString();
            BaseField(name, ref text);
            // The out parameter overwrites value, so "12a" returns 0, not the previous number.
            int.TryParse(text, out value);
            return value;
        }

        public float FloatField(string name, float value) {
            // The invariant culture is used both ways, so 0.5 shows as "0.5" and parses back even
            // where the device locale uses a comma as the decimal separator.
            var text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            BaseField(name, ref text);
            float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
            return value;
        }

        private void BaseField(string name, ref string value) {
            GUILayout.BeginHorizontal();
            GUILayout.Label(name, _labelStyle);
            value = GUILayout.TextField(value, _textFieldStyle);
            GUILayout.EndHorizontal();
        }
    }
}
