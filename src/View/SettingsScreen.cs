/*
 * Settings screen references: a close button, a click action on the privacy label, and the
 * screen's type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public sealed class SettingsScreen : MonoBehaviour
    {
        public Button closeButton;
        public UiClickAction privacyLabelClickAction;
        public ScreenType ScreenType;
    }
}
