using UnityEngine;

namespace Client {
    /// <summary>
    /// Wraps IMGUI controls with shared styles.
    /// </summary>
    public sealed class SampleGuiWindow {
        private GUIStyle _labelStyle;
        private GUIStyle _buttonStyle;
        private GUIStyle _textFieldStyle;
        /// <summary>
        /// Styles are built lazily, since GUI styles can only be made inside OnGUI.
        /// </summary>
        private bool _isStylesInit;

        public void OnGui(System.Action drawCallback) {
        }

        private void StylesInit() {
        }

        public bool Button(string name) {
            return false;
        }

        public bool Toggle(string name, bool value) {
            return false;
        }

        public void Label(string text) {
        }

        public int IntField(string name, int value) {
            return 0;
        }

        public float FloatField(string name, float value) {
            return 0f;
        }

        /// <summary>
        /// Edits a value as text, shared by the int and float fields.
        /// </summary>
        private void BaseField(string name, ref string value) {
        }
    }
}
