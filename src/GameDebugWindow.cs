/*
 * A MonoBehaviour that draws an on-screen debug panel. The panel toggles the UI canvas, edits
 * camera sensitivity, shows and triggers a rewarded ad, raises the player level, destroys doors,
 * loads a chosen level and adds money. Init must supply the config, world, canvas and scene data
 * before anything is drawn. After that, each OnGUI call sends DrawGui through a SampleGuiWindow
 * created in Awake. The level and money fields keep their typed values between frames, so their
 * buttons can be pressed again with the same value.
 */
using UnityEngine;
using Leopotam.Ecs;
using Client.Components;
using Cyvazo;

namespace Client {
    public sealed class GameDebugWindow : MonoBehaviour {
        private CameraConfig _cameraConfig;
        private EcsWorld _world;
        private Canvas _canvas;
        private SceneData _sceneData;
        private bool _isSetData;
        private SampleGuiWindow _window;
        private bool _canvasActive;
        private int _loadLevelValue;
        private int _moneyValue;

        /// <summary>
        /// This sets the gate that OnGUI checks. The canvas toggle starts from the canvas's current
        /// enabled state, so the first drawn frame leaves the canvas as it is.
        /// </summary>
        public void Init(CameraConfig cameraConfig, EcsWorld ecsWorld, Canvas canvas, SceneData sceneData) {
            _cameraConfig = cameraConfig;
            _world = ecsWorld;
            _canvas = canvas;
            _sceneData = sceneData;
            _canvasActive = canvas.enabled;
            _isSetData = true;
        }

        private void Awake() {
            _window = new SampleGuiWindow();
        }

        /// <summary>
        /// The level field starts at the saved level.
        /// </summary>
        private void Start() {
            _loadLevelValue = Service<SaveService>.Get().levelSaves.level;
        }

        /// <summary>
        /// The world goes with the scene, so nothing is drawn for it any more.
        /// </summary>
        private void OnDestroy() {
            _isSetData = false;
            _world = null;
        }

        private void OnGUI() {
            // Before Init runs, and after OnDestroy, nothing is drawn, because the drawing code
            // reads the world and configs.
            if (_isSetData) {
                _window.OnGui(DrawGui);
            }
        }

        private void DrawGui() {
            CanvasGui();
            // The sensitivity is written back on every OnGUI call, so text that does not parse
            // sets it to 0.
            _cameraConfig.sensitivity = _window.FloatField("Camera sensitivity", _cameraConfig.sensitivity);
            AdsGui();
            PlayerLevel();
            Door();
            LoadLevel();
            Money();
        }

        private void CanvasGui() {
            _canvasActive = _window.Toggle("Canvas", _canvasActive);
            // The canvas is reassigned on every OnGUI call. While the panel draws, any change made
            // to it elsewhere is replaced by the toggle's state.
            _canvas.enabled = _canvasActive;
        }

        private void AdsGui() {
            var appLovin = Service<AppLovin>.Get();
            _window.Label("Rewarded ready: " + appLovin.RewardedAdVideoLoaded);
            if (_window.Button("Show rewarded")) {
                appLovin.ShowRewarded();
            }
        }

        private void PlayerLevel() {
            var playerSaves = Service<SaveService>.Get().playerSaves;
            _window.Label("Player level: " + playerSaves.experienceLevel);
            if (_window.Button("Player level +1")) {
                playerSaves.experienceLevel++;
            }
        }

        /// <summary>
        /// Deals each standing door its remaining health, so it falls and counts as damage would.
        /// </summary>
        private void Door() {
            if (_window.Button("Destroy door")) {
                var doors = (EcsFilter<Door, Health>)_world.GetFilter(typeof(EcsFilter<Door, Health>));
                foreach (var i in doors) {
                    ref var damage = ref _world.NewEntity().Get<Damage>();
                    damage.target = doors.GetEntity(i);
                    // Each door gets its own new entity carrying a Damage component. For example,
                    // a door at 40 current health gets a Damage of 40.
                    damage.amount = doors.Get2(i).cur;
                }
            }
        }

        private void LoadLevel() {
            _loadLevelValue = _window.IntField("Level", _loadLevelValue);
            if (_window.Button("Load level")) {
                // The level is saved before the load command is created, so the stored level
                // matches the one requested.
                Service<SaveService>.Get().SaveLevel(_loadLevelValue);
                _world.NewEntity().Get<LevelLoadCmd>().id = _loadLevelValue;
            }
        }

        private void Money() {
            _moneyValue = _window.IntField("Money", _moneyValue);
            if (_window.Button("Add money")) {
                var moneyService = Service<SaveService>.Get().moneyService;
                moneyService.Add(_moneyValue);
                // The text is refreshed after Add so that it shows the new total.
                moneyService.UpdateMoneyText();
            }
        }
    }
}
