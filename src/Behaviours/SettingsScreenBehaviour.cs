/*
 * Connects the settings screen's close button and privacy label to UI events in the ECS world.
 * Closing hides this screen by its own type, and clicking the label opens a help popup with
 * privacy text.
 */
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Behaviours
{
    public sealed class SettingsScreenBehaviour : MonoBehaviour
    {
        private SettingsScreen _settingsScreen;
        private EcsWorld _ecsWorld;

        /// <summary>
        /// Must run before Start, since Start and OnDestroy read both fields to attach and detach
        /// the handlers.
        /// </summary>
        public void Init(SettingsScreen settingsScreen, EcsWorld ecsWorld)
        {
            _settingsScreen = settingsScreen;
            _ecsWorld = ecsWorld;
        }

        private void Start()
        {
            _settingsScreen.closeButton.onClick.AddListener(OnCloseButtonClick);
            _settingsScreen.privacyLabelClickAction.onAction += OnPrivacyLabelClick;
        }

        private void OnDestroy()
        {
            _settingsScreen.closeButton.onClick.RemoveListener(OnCloseButtonClick);
            _settingsScreen.privacyLabelClickAction.onAction -= OnPrivacyLabelClick;
        }

        private void OnCloseButtonClick()
        {
            UiEventRegistry.HideScreen(_ecsWorld, _settingsScreen.ScreenType);
        }
        
        private void OnPrivacyLabelClick()
        {
            UiEventRegistry.ShowPopup(_ecsWorld, PopupType.Help, "Privacy policy\n");
        }
    }
}
