using UnityEngine;
using Leopotam.Ecs;

namespace Client {
    /// <summary>
    /// Tester panel drawn with IMGUI; Init supplies the world, camera config, canvas and scene
    /// data.
    /// </summary>
    public sealed class GameDebugWindow : MonoBehaviour {
        private CameraConfig _cameraConfig;
        private EcsWorld _world;
        private Canvas _canvas;
        private SceneData _sceneData;
        /// <summary>
        /// Set once Init has supplied data, so drawing can wait for it.
        /// </summary>
        private bool _isSetData;
        private SampleGuiWindow _window;
        private bool _canvasActive;
        /// <summary>
        /// Input values held between frames, because IMGUI fields keep no state of their own.
        /// </summary>
        private int _loadLevelValue;
        private int _moneyValue;

        public void Init(CameraConfig cameraConfig, EcsWorld ecsWorld, Canvas canvas, SceneData sceneData) {
        }

        private void Awake() {
        }

        private void Start() {
        }

        private void OnDestroy() {
        }

        private void OnGUI() {
        }

        private void DrawGui() {
        }

        private void CanvasGui() {
        }

        private void AdsGui() {
        }

        private void PlayerLevel() {
        }

        private void Door() {
        }

        private void LoadLevel() {
        }

        private void Money() {
        }
    }
}
