/*
 * A scene component that holds references to the UI screens, popups, tutorial objects, effects and
 * labels, and offers helpers that update every label or effect in a group at once.
 */
using Client.View;
using Client.View.Ui;
using Client.View.Ui.WinScreen;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Client.Systems {

    public sealed class CanvasView : MonoBehaviour {
        public LobbyScreen lobbyScreen;
        public WinScreen winScreen;
        public GameObject failScreen;
        public GameScreen gameScreen;
        public GdrpScreen gdrpScreen;
        public SettingsScreen settingsScreen;
        [Space]
        public Image slingshotBarImage;
        [Space]
        public UpgradePopup upgradePopup;
        public SlingshotQueuePopup slingshotQueuePopup;
        public LevelGroupPopup levelGroupPopup;
        public GameObject gameHelpPopup;
        public GameObject debugButton;
        public SpecialUnitButton specialUnitButton;
        public UiHelpPointer uiHelpPointer;
        [Space]
        public CanvasGroup canvasGroupSettings;
        public GameObject Mute;
        public ButtonAnimation settingButtonAnimation;
        [Space]
        public Canvas AboveTutorialCanvas;
        public GameObject Tutorial;
        public GameObject TapToStartTutorial;
        public Button StartButton;
        public GameObject CooldownSlingshootTutorial;
        public GameObject Bottom;
        [Space]
        public ParticleSystem[] winFx;
        [Space]
        public TextMeshProUGUI[] coinLabels;
        public TextMeshProUGUI[] levelLabels;

        /// <summary>
        /// Play(true) also plays each effect's child particle systems.
        /// </summary>
        public void PlayWinFx() {
            foreach(var fx in winFx) {
                fx.Play(true);
            }
        }

        /// <summary>
        /// Writes the same coin amount into every coin label.
        /// </summary>
        internal void SetCoinValue(int amount) {
            foreach(var t in coinLabels) {
                t.text = amount.ToString();
            }
        }

        /// <summary>
        /// Writes the same text into every level label.
        /// </summary>
        public void SetLevelText(string v) {
            foreach(var label in levelLabels) {
                label.text = v;
            }
        }
    }
}
