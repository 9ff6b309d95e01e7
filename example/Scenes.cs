/*
 * Creates in code every object that the init and game scenes and their assets need, so Program can
 * run the game without scene files. Build is the one entry point for each scene name. It creates
 * the shared assets on first use, adds a camera and then fills the chosen scene. The builders
 * depend on each other's order: projectile configs come before BuildConfig, and BuildConfig fills
 * _enemies before the wave points read it. The canvas is built before SceneData, which takes the
 * canvas's coin labels and UI camera.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Client;
using Client.Systems;
using Client.View;
using Client.View.Ui;
using Client.View.Ui.WinScreen;
using GameAnalyticsSDK;
using Leopotam.Ecs.Ui.Systems;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the objects that the Unity scenes and their assets would hold. Assets (Config and the
    /// prefabs it names) are built once under an inactive holder that survives scene loads; the game
    /// scene's own prefabs sit under an inactive "Prefabs" root. A prefab there never runs, its
    /// clones come out active. A scene's roots are switched on together at the end, so every Awake
    /// sees its fields set.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Build compares against Names[0] only, so every other name, "Game" included, builds the
        /// game scene.
        /// </summary>
        public static readonly string[] Names = { "Init", "Game" };

        /// <summary>
        /// Set before any object of the scene exists, so code run during the build already sees the
        /// new name.
        /// </summary>
        public static string Current { get; private set; }

        /// <summary>
        /// As masks, layer 10 is 1 &lt;&lt; 10 = 1024 and layer 11 is 1 &lt;&lt; 11 = 2048.
        /// </summary>
        private const int PlayerLayer = 10;
        private const int EnemyLayer = 11;
        // Off the ground's layer 0, which Config.stoneMask holds: a stone's casts pass the door
        // and the stone itself.
        private const int PropLayer = 12;

        /// <summary>
        /// Holds only the objects made by Root during one Build. Children made by Obj follow their
        /// root's activation and are not listed here.
        /// </summary>
        private static readonly List<GameObject> _roots = new List<GameObject>();
        /// <summary>
        /// Stays null until the first Build, and Build uses that as its test for whether
        /// BuildAssets has run.
        /// </summary>
        private static Transform _assets;
        private static Config _config;
        private static NetServicesInit _netServices;
        private static CharacterProjectileConfig _arrow;
        private static CharacterProjectileConfig _stone;
        /// <summary>
        /// Filled inside BuildConfig: index 0 is the melee Orc and index 1 is the OrcArcher.
        /// BuildSceneData reads both for its waves.
        /// </summary>
        private static CharacterView[] _enemies;

        public static void Build(string name)
        {
            Current = name;
            if (_assets == null) BuildAssets();
            // The camera sits at height 8, 12 units behind the origin, and is pitched 20 degrees
            // down toward +z, where the door (z 15) and the spawn points (z 30) stand.
            var camera = Root("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 8, -12);
            camera.transform.rotation = Quaternion.Euler(20, 0, 0);
            if (name == Names[0]) BuildInit();
            else BuildGame(camera);
            foreach (var root in _roots) root.SetActive(true);
            // Emptied so that the next Build, such as the game scene loaded from init, activates
            // only its own roots.
            _roots.Clear();
        }

        // ---- init scene: saves and services, the SDK chain, then the game scene

        private static void BuildInit()
        {
            var go = Root("AppInit");
            go.AddComponent<ServicesInit>().netServicesPrefab = _netServices;
            // The startup type is fetched by name from the ServicesInit assembly and added
            // untyped, so its config field has to be set through Set.
            Set(go.AddComponent(typeof(ServicesInit).Assembly.GetType("Client.AppInitStartup")), "config", _config);
        }

        // ---- game scene

        private static void BuildGame(Camera camera)
        {
            // The canvas must exist first: BuildSceneData reads its coin labels and help-pointer
            // camera, and GameStartup gets its emitter.
            var canvas = BuildCanvas(camera);
            var game = Root("GameStartup").AddComponent<GameStartup>();
            game.sceneData = BuildSceneData(camera, canvas);
            game.config = _config;
            game.canvasView = canvas;
            // The only EcsUiEmitter created in this document, so it is also the one that Program's
            // FindObjectOfType returns.
            game.uiEmitter = canvas.GetComponent<EcsUiEmitter>();
            Tools(game.sceneData.fullSceneRoot);
        }

        /// <summary>
        /// The scene's test tools: a ragdoll thrower and the Facebook pay page.
        /// </summary>
        private static void Tools(Transform level)
        {
            var thrower = Add<TestThrowRagdoll>("TestThrowRagdoll", level);
            // Throw points lie 12 units apart across x at z 10, relative to the thrower, which
            // sits at the level root's origin.
            thrower.point1 = Point("ThrowFrom", thrower.transform, -6, 0, 10);
            thrower.point2 = Point("ThrowTo", thrower.transform, 6, 0, 10);
            thrower.speed = 6;
            thrower.throwHeight = 1;
            thrower.throwTorque = 5;
            // Instantiate gives the thrower its own copy inside the level. The asset under the
            // inactive holder is left untouched.
            thrower.characterRagdolls = new[] { Object.Instantiate(_config.CharacterPrefabs[0].characterRagdollPrefab.ragdoll1, thrower.transform) };
            // The component type is looked up by its full name in the GameStartup assembly and
            // added without typed access.
            Obj("Pay", level).AddComponent(typeof(GameStartup).Assembly.GetType("Facebook.Unity.Example.Pay"));
        }

        private static SceneData BuildSceneData(Camera camera, CanvasView canvas)
        {
            var level = Root("Level").transform;
            // Passing a null parent makes this a scene root. It isn't made through Root, so it is
            // never in _roots and stays inactive for good.
            var prefabs = Obj("Prefabs", null, false).transform;
            var data = Root("SceneData").AddComponent<SceneData>();
            data.cameraTransform = camera.transform;
            data.cameraConfig = new CameraConfig { sensitivity = 1, smoothModifier = 5, maxAngleHorizontal = 30, maxAngleVertical = 15 };
            data.cameraSpeedMultiply = 1;
            data.sampleSceneId = 1;
            data.fullSceneRoot = level;
            data.slingshotView = Slingshot(level);
            data.door = Door(level);
            // Top face at y 0: centre -0.5 and height 1. It spans x -30..30 and z -15..45, and it
            // stays on layer 0, which both stoneMask and the trajectory marker mask include.
            var ground = Obj("Ground", level).AddComponent<BoxCollider>();
            ground.center = new Vector3(0, -0.5f, 15);
            ground.size = new Vector3(60, 1, 60);
            data.doorHealth = 100;
            // Point A at x -3 spawns Orcs with a count curve from 2 to 4 and no delay. Point B at
            // x 3 spawns Orcs (1 to 3) and archers (1 to 2) after a 5 s delay.
            data.enemyWavePoints = new[]
            {
                WavePoint("WavePointA", level, -3, Wave(0, _enemies[0], 2, 4)),
                WavePoint("WavePointB", level, 3, Wave(5, _enemies[0], 1, 3), Wave(5, _enemies[1], 1, 2))
            };
            // The single-point field reuses the first entry of the array rather than a separate
            // object.
            data.enemyWavePoint = data.enemyWavePoints[0];
            data.inGameSpawnSlot = Point("SpawnSlot", level, 0, 0, 30);
            data.monsterParent = Obj("Monsters", level).transform;
            data.pushYogaFinishPoint = Point("PushFinish", level, 0, 0, 22);
            // 1 << 11 = 2048, the enemy layer that every enemy CharacterView is put on.
            data.LootLayer = 1 << EnemyLayer;
            data.leftAnim = Obj("Intro", level).AddComponent<Animator>();
            // Animator exists but starts switched off.
            data.leftAnim.enabled = false;
            data.characterRagdoll = _config.CharacterPrefabs[0].characterRagdollPrefab.ragdoll1;
            data.arrowPrefab = _arrow.prefab;
            // The trail is the shared ArrowTrail asset that both projectile configs also
            // reference.
            data.projectileTrailPrefab = _arrow.trailPrefab.GetComponent<TrailRenderer>();
            // The TrailRenderer and the TrailView share one object, which is created under the
            // inactive Prefabs root.
            data.projectileSpecUnitTrailPrefab = Add<TrailRenderer>("SpecUnitTrail", prefabs).gameObject.AddComponent<TrailView>();
            data.stoneFx = Fx("StoneFx", prefabs);
            data.arrowHitFx = Fx("ArrowHitFx", prefabs);
            data.characterBlowFx = Fx("CharacterBlowFx", prefabs);
            data.slingshotCreateProjectileFx = Fx("SlingshotCreateFx", prefabs);
            data.fxSmallBloodPrefabs = new[] { Fx("Blood1", prefabs), Fx("Blood2", prefabs) };
            data.coinPrefab = Img("Coin", prefabs).gameObject;
            data.fxCoinFinished = Fx("CoinFinishedFx", prefabs).gameObject;
            data.hudRoot = Obj("Hud", canvas.transform).transform;
            data.rectTransformCanvas = (RectTransform)canvas.transform;
            // Relies on BuildCanvas having set coinLabels and uiHelpPointer; coinPrefab must be
            // assigned first, which the line above does.
            data.coinPartilcesView = CoinParticles(canvas, camera, data.coinPrefab.transform);
            data.screenHider = ScreenHider(canvas.transform);
            data.Tutorial = Tutorial(canvas.transform);
            // Made with Root rather than under the level, so the debug window is a scene root of
            // its own.
            data.debugWindow = Root("DebugWindow").AddComponent<GameDebugWindow>();
            data.gameObject.AddComponent<EventReceiverView>();
            // The main camera's container gets the same UI camera that HelpPointer created under
            // the canvas.
            camera.gameObject.AddComponent<CameraContainer>().uiCamera = canvas.uiHelpPointer.uiCamera;
            return data;
        }

        private static Transform Door(Transform level)
        {
            // DoorSlot places the door at z 15. The door is 4 wide, 4 high and 1 deep, and its
            // PropLayer keeps it out of stoneMask.
            var door = Obj("Door", Point("DoorSlot", level, 0, 0, 15)).transform;
            door.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
            door.gameObject.layer = PropLayer;
            door.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Mat("Door");
            return door;
        }

        private static EnemyWavePoint WavePoint(string name, Transform level, float x, params EnemyWavePoint.Item[] list)
        {
            // Each point hangs under its own slot at height 0 and z 30, offset across x by the
            // argument.
            var point = Add<EnemyWavePoint>(name, Point(name + "Slot", level, x, 0, 30));
            point.isActive = true;
            point.list = list;
            return point;
        }

        private static EnemyWavePoint.Item Wave(float delay, CharacterView prefab, float countFrom, float countTo)
        {
            // The count is a straight line over 0..1: for 2 to 4, the value at 0.5 is 3. Every
            // item scores 1.
            return new EnemyWavePoint.Item { delay = delay, prefab = prefab, count = AnimationCurve.Linear(0, countFrom, 1, countTo), score = 1 };
        }

        private static SlingshotView Slingshot(Transform level)
        {
            var s = Add<SlingshotView>("Slingshot", level);
            var t = s.transform;
            s.animatorr = s.gameObject.AddComponent<Animator>();
            s.throwForce = 20;
            s.cooldownDuration = 2;
            s.arrowScatter = 0.01f;
            s.stretchedStateDurationMin = 0.2f;
            s.arrowConfig = _arrow;
            s.stoneConfig = _stone;
            // Field names are used exactly as declared on SlingshotView.
            s.characterrRabberOffset = new Vector3(0, 0.5f, -0.5f);
            s.stretchCharacterViewPrefab = _config.CharacterPrefabs[0];
            s.characterRagdollPrefab = s.stretchCharacterViewPrefab.characterRagdollPrefab;
            s.rabberPoint = Point("RabberPoint", t, 0, 1.5f, 0);
            s.trajectoryView = Add<TrajectoryLine>("Trajectory", t);
            s.trajectoryView.lineRenderer = s.trajectoryView.gameObject.AddComponent<LineRenderer>();
            // Mask 1 is layer 0 only, the ground's layer.
            s.trajectotyMarkerGroundMask = 1;
            // Created inactive, unlike the other slingshot parts.
            s.trajectoryMarker = Obj("TrajectoryMarker", t, false).transform;
            s.UsedArrow = Obj("UsedArrow", t);
            s.UsedArrow.AddComponent<SpinAnimationObject>();
            s.UsedArrow.AddComponent<BoxCollider>().isTrigger = true;
            Add<TrailRenderer>("UsedArrowTrail", s.UsedArrow.transform);
            s.ArrowSpawnPosition = Point("ArrowSpawn", t, 0, 1.5f, 0.5f);
            s.CurrentTarget = new CharacterTarget { transform = Point("ShotTarget", level, 0, 5, 20) };
            s.StonesTargetObj = Point("StonesTarget", t, 0, 1.5f, 1);
            s.Stones = new List<Transform>();
            s.StickmanTransforms = new List<Transform>();
            s.ArrowBulletsTransforms = new List<ArrowBulletView>();
            // Three slots each for stones, stickmen and arrows at x = -1, 0 and 1 (i - 1), set
            // back at z -1, -1.5 and -2.
            for (var i = 0; i < 3; i++)
            {
                s.Stones.Add(Point("StonePlace" + i, t, i - 1, 0.5f, -1));
                s.StickmanTransforms.Add(Point("StickmanPlace" + i, t, i - 1, 0.5f, -1.5f));
                s.ArrowBulletsTransforms.Add(Add<ArrowBulletView>("ArrowPlace" + i, Point("ArrowSlot" + i, t, i - 1, 0.5f, -2)));
            }
            // One shoot-data entry for each BulletTypes value, in enum order, each with only its
            // Type set.
            s.ProjectileShootData = System.Enum.GetValues(typeof(BulletTypes)).Cast<BulletTypes>()
                .Select(type => new SlingshotProjectileShootData { Type = type }).ToList();
            s._curveMesh = Add<CurveMesh>("CurveMesh", t);
            s._curveMesh.linesGenerator = s._curveMesh.gameObject.AddComponent<LinesGenerator>();
            s._curveMesh.linesGenerator.meshFilter = s._curveMesh.gameObject.AddComponent<MeshFilter>();
            // The mesh starts with 21 vertices, all at zero.
            s._curveMesh.linesGenerator.meshFilter.sharedMesh = new Mesh { name = "Curve", vertices = new Vector3[21] };
            s._bulletMesh = Obj("BulletMesh", t);
            s.leftQueueImage = Img("LeftQueue", t);
            s.rightQueueImage = Img("RightQueue", t);
            return s;
        }

        // ---- canvas and its screens

        private static CanvasView BuildCanvas(Camera camera)
        {
            // ui true gives the root a RectTransform, and Obj then gives every child a
            // RectTransform as well.
            var go = Root("Canvas", true);
            var t = go.transform;
            ((RectTransform)t).sizeDelta = new Vector2(1080, 1920);
            go.AddComponent<Canvas>();
            go.AddComponent<EcsUiEmitter>();
            var c = go.AddComponent<CanvasView>();
            c.lobbyScreen = Add<LobbyScreen>("LobbyScreen", t);
            c.lobbyScreen.skinButton = Btn("SkinButton", c.lobbyScreen.transform);
            c.lobbyScreen.tapToStartLabel = Text("TapToStart", c.lobbyScreen.transform, "Tap to start").gameObject;
            c.StartButton = Btn("InitButton", c.lobbyScreen.transform);
            c.gameScreen = GameScreen(t);
            c.winScreen = WinScreen(t);
            c.failScreen = Obj("FailScreen", t, false);
            // No field points at this button, so it is reached only by name, and GameObject.Find
            // sees it only once FailScreen is active.
            Btn("BestRestartButton", c.failScreen.transform);
            c.gdrpScreen = Add<GdrpScreen>("GdrpScreen", t, false);
            c.gdrpScreen.acceptButton = Btn("AcceptButton", c.gdrpScreen.transform);
            c.settingsScreen = SettingsScreen(t);
            c.upgradePopup = UpgradePopup(t);
            c.slingshotQueuePopup = QueuePopup(t);
            c.levelGroupPopup = LevelGroupPopup(t);
            c.gameHelpPopup = Obj("GameHelpPopup", t, false);
            c.debugButton = Obj("DebugButton", t, false);
            Btn("DebugButtonNext", c.debugButton.transform);
            Btn("DebugButtonRestart", c.debugButton.transform);
            c.specialUnitButton = SpecialUnitButton(t);
            c.uiHelpPointer = HelpPointer(t, camera);
            c.canvasGroupSettings = Add<CanvasGroup>("SettingsGroup", t);
            // Alpha 0 makes the group invisible, but its objects stay active.
            c.canvasGroupSettings.alpha = 0;
            c.Mute = Btn("Mute", c.canvasGroupSettings.transform, false).gameObject;
            c.settingButtonAnimation = Btn("Settings", c.canvasGroupSettings.transform).gameObject.AddComponent<ButtonAnimation>();
            c.settingButtonAnimation.animator = c.settingButtonAnimation.gameObject.AddComponent<Animator>();
            c.settingButtonAnimation.animationName = "Press";
            // These two buttons are referenced by nothing here and can be reached only through
            // their names.
            Btn("Show", t);
            Btn("Restart", t);
            c.AboveTutorialCanvas = Add<Canvas>("AboveTutorial", t);
            c.Tutorial = Add<Canvas>("TutorialCanvas", t, false).gameObject;
            c.TapToStartTutorial = Add<Canvas>("TapToStartTutorial", t, false).gameObject;
            c.CooldownSlingshootTutorial = Obj("CooldownSlingshotTutorial", t, false);
            c.Bottom = Obj("Bottom", t);
            c.slingshotBarImage = Img("SlingshotBar", c.Bottom.transform);
            c.winFx = new[] { Fx("WinFx", t) };
            // A single coin label, which CoinParticles later uses as its only fly-to target.
            c.coinLabels = new[] { Text("CoinLabel", t, "0") };
            c.levelLabels = new[] { Text("LevelLabel", t) };
            return c;
        }

        private static GameScreen GameScreen(Transform parent)
        {
            var g = Add<GameScreen>("GameScreen", parent);
            var t = g.transform;
            g.progressBar = Add<ProgressBar>("ProgressBar", t);
            g.progressBar.barImage = Img("ProgressFill", g.progressBar.transform);
            // The fill starts empty on a scale whose maximum is 1.
            g.progressBar.barImage.fillAmount = 0;
            g.progressBar.fillAmountMax = 1;
            g.ViewportBlur = Img("ViewportBlur", t, false);
            g.ButtonContinue = Btn("BestContinueButton", t, false);
            Btn("Down", t);
            return g;
        }

        private static WinScreen WinScreen(Transform parent)
        {
            // Built inactive. Its private bar and label fields are filled through Set by field
            // name, so renaming a field in WinScreen breaks this at run time.
            var w = Add<WinScreen>("WinScreen", parent, false);
            var t = w.transform;
            w.rewardsLabel = new[] { Text("Reward", t), Text("Reward2", t) };
            w.rewardsPoint = new[] { Point("RewardPoint", t, 0, 0, 0), Point("RewardPoint2", t, 0, 0, 0) };
            w.state1 = Obj("State1", t);
            w.state2 = Obj("State2", t, false);
            // The watch-video button sits under State1, which is active, while State2 starts
            // hidden.
            w.buttonObject = Btn("BestClaimButtonWatchVideo", w.state1.transform).gameObject;
            Btn("BestClaimButtonNoThanks", w.state1.transform);
            Set(w, "_bar1Image", Img("UnitBar", t));
            Set(w, "_bar1BgImage", Img("UnitBarBg", t));
            Set(w, "_bar2Image", Img("UnlockBar", t));
            Set(w, "_barPercentLabel", Text("UnlockPercent", t));
            Set(w, "_unitLabel", Text("UnitLabel", t));
            return w;
        }

        private static SettingsScreen SettingsScreen(Transform parent)
        {
            var s = Add<SettingsScreen>("SettingsScreen", parent, false);
            s.closeButton = Btn("S_CloseButton", s.transform);
            Btn("S_ToMenuButton", s.transform);
            // The privacy label carries a click action and a link component on the same object.
            s.privacyLabelClickAction = Text("PrivacyLabel", s.transform, "Privacy policy").gameObject.AddComponent<UiClickAction>();
            s.privacyLabelClickAction.gameObject.AddComponent<TextUrlLink>().url = "https://studio.example/privacy-policy/";
            s.ScreenType = ScreenType.Settings;
            return s;
        }

        private static UpgradePopup UpgradePopup(Transform parent)
        {
            var p = Add<UpgradePopup>("UpgradePopup", parent, false);
            Btn("CrosshairButton", p.transform);
            // One view for each of the three character types. Each button in the buttons array
            // comes from the view at the same index.
            p.upgradeViews = new[] { CharacterConfig.Type.Knight, CharacterConfig.Type.Warrior, CharacterConfig.Type.Mage }
                .Select(id => UpgradeView(id, p.transform)).ToArray();
            p.buttons = p.upgradeViews.Select(v => v.raiseLevel.GetComponent<UIButtonStyle>()).ToArray();
            return p;
        }

        private static UpgradeView UpgradeView(CharacterConfig.Type id, Transform parent)
        {
            var v = Add<UpgradeView>("Upgrade" + id, parent);
            var t = v.transform;
            v.id = id;
            // The button's event name is its object name, for example "RaiseKnight".
            v.raiseLevel = EventBtn<RaiseLevelButton>("Raise" + id, t);
            // Five free and five premium marks, all created inactive under the raise button.
            v.raiseLevel.freeMarks = Enumerable.Range(0, 5).Select(i => Obj("Free" + i, v.raiseLevel.transform, false)).ToArray();
            v.raiseLevel.premiumMarks = Enumerable.Range(0, 5).Select(i => Obj("Premium" + i, v.raiseLevel.transform, false)).ToArray();
            var style = v.raiseLevel.gameObject.AddComponent<UIButtonStyle>();
            style.grayscaleMaterial = Mat("Grayscale");
            style.autoFind = true;
            v.raiseLevelAndRv = Btn("RaiseRv" + id, t, false).gameObject;
            v.unlock = new UpgradeView.Unlock { buttonPremium = EventBtn<EventButton>("Premium" + id, t), priceText = Text("Price" + id, t) };
            v.switchTo = EventBtn<EventButton>("Switch" + id, t);
            v.close = EventBtn<EventButton>("Close" + id, t);
            return v;
        }

        private static SlingshotQueuePopup QueuePopup(Transform parent)
        {
            var p = Add<SlingshotQueuePopup>("SlingshotQueuePopup", parent, false);
            var t = p.transform;
            p.gameObject.AddComponent<Image>();
            p.slotIcons = new[] { Img("Slot0", t), Img("Slot1", t), Img("Slot2", t) };
            // Each IconView points at the Image on its own slot object.
            foreach (var slot in p.slotIcons) slot.gameObject.AddComponent<IconView>().image = slot;
            p.barImage = Img("QueueBar", t);
            p.greyscaleMaterial = Mat("Greyscale");
            Set(p, "_colorStateIcon1", Img("ColorState1", t));
            Set(p, "_colorStateIcon2", Img("ColorState2", t, false));
            return p;
        }

        private static LevelGroupPopup LevelGroupPopup(Transform parent)
        {
            var p = Add<LevelGroupPopup>("LevelGroupPopup", parent, false);
            var t = p.transform;
            p.cellsParent = Obj("Cells", t).transform;
            // Five cells. In each, the Default part starts shown and the Special part with its
            // mesh and icon starts hidden.
            p.Cells = new LevelGroupPopup.Cell[5];
            for (var i = 0; i < p.Cells.Length; i++)
            {
                var cell = Obj("Cell" + i, p.cellsParent).transform;
                Obj("Default", cell);
                var special = Obj("Special", cell, false).transform;
                Add<MeshRenderer>("Mesh", special).sharedMaterial = Mat("Cell");
                Add<SpriteRenderer>("Icon", special);
                p.Cells[i] = new LevelGroupPopup.Cell { Sprite = Img("Sprite", cell), Filter = Img("Filter", cell), BgSprite = Img("Bg", cell) };
            }
            p.groupIconImage = Img("GroupIcon", t);
            p.nextGroupIconImage = Img("NextGroupIcon", t);
            p.currentGroupLabel = Text("CurrentGroup", t);
            p.nextGroupLabel = Text("NextGroup", t);
            return p;
        }

        private static SpecialUnitButton SpecialUnitButton(Transform parent)
        {
            var b = Add<SpecialUnitButton>("SpecialUnitButton", parent);
            var t = b.transform;
            // Points the field at this same component.
            b.instace = b;
            b.no = Obj("No", t);
            b.yes = Obj("Yes", t);
            b.click = Btn("Special", t);
            var preview = Obj("Preview", t);
            Img("PreviewIcon", preview.transform);
            Img("PreviewAdIcon", preview.transform);
            // Private state objects and images are assigned by field name through Set.
            Set(b, "_previewState", preview);
            Set(b, "_activeState", Obj("Active", t, false));
            Set(b, "_unitIconImage", Img("UnitIcon", t));
            Set(b, "_backgroundFx", Fx("BackgroundFx", t));
            return b;
        }

        private static UiHelpPointer HelpPointer(Transform canvas, Camera camera)
        {
            // Two nested holders sit between the canvas and the pointer, and the pointer itself
            // starts inactive.
            var holder = Obj("HelpPointerHolder", Obj("HelpPointerRoot", canvas).transform).transform;
            var p = Add<UiHelpPointer>("UiHelpPointer", holder, false);
            p.tweenMoveSpeed = 1;
            p.bounceSpeed = 4;
            p.bounceScaleDefault = 1;
            p.bounceScaleRange = 0.2f;
            p.mainCamera = camera;
            // The UI camera sits directly under the canvas and stays active. CameraContainer and
            // CoinParticles read it from this pointer.
            p.uiCamera = Add<Camera>("UiCamera", canvas);
            return p;
        }

        private static CoinPartilcesView CoinParticles(CanvasView canvas, Camera camera, Transform coin)
        {
            var v = Add<CoinPartilcesView>("CoinParticles", canvas.transform);
            v.parent = v.transform;
            v.prefabs = new[] { coin };
            // One target for each coin label, which gives one target here.
            v.targetPositions = canvas.coinLabels.Select(l => l.transform).ToArray();
            // Moves ease in and out from 0 to 1 over normalized time.
            v.moveCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            v.uiCamera = canvas.uiHelpPointer.uiCamera;
            v.mainCamera = camera;
            return v;
        }

        private static ScreenHider ScreenHider(Transform canvas)
        {
            var h = Add<ScreenHider>("ScreenHider", canvas, false);
            Set(h, "_clickArea", Obj("ClickArea", h.transform));
            var masks = Obj("Masks", h.transform).transform;
            // Three mask images, all hidden, under one parent, which is then assigned as the mask
            // parent.
            for (var i = 0; i < 3; i++) Img("Mask" + i, masks, false);
            Set(h, "_maskParent", masks);
            return h;
        }

        private static Client.Tutorial Tutorial(Transform canvas)
        {
            var tutorial = Add<Client.Tutorial>("Tutorial", canvas);
            var t = tutorial.transform;
            tutorial.SpecialUnitButton = new Client.Tutorial.SpecialUnitButtonData
            {
                FingerEffectEventHandlers = Enumerable.Range(0, 3).Select(i => Btn("Finger" + i, t, false).gameObject).ToArray(),
                TextEventHandlers = Enumerable.Range(0, 2).Select(i => Text("Hint" + i, t).gameObject.AddComponent<TextEventHandler>()).ToArray(),
                CloseButtonVisual = Obj("CloseButtonVisual", t)
            };
            // Text has no active flag, so the two hints are created active and then switched off
            // here.
            foreach (var hint in tutorial.SpecialUnitButton.TextEventHandlers) hint.gameObject.SetActive(false);
            return tutorial;
        }

        // ---- assets: Config with its sub-configs, and the prefabs they name

        private static void BuildAssets()
        {
            var holder = new GameObject("Assets");
            // Deactivated before any child is added, so no asset component runs Awake or Update
            // while it sits in the holder.
            holder.SetActive(false);
            // The holder survives scene loads, so the config built once stays valid for the game
            // scene after init.
            Object.DontDestroyOnLoad(holder);
            _assets = holder.transform;

            _netServices = Add<NetServicesInit>("NetServicesInit", _assets);
            _netServices.appMetricaPrefab = Add<AppMetrica>("AppMetrica", _assets);
            _netServices.gameAnalyticsPrefab = Add<GameAnalytics>("GameAnalytics", _assets);
            _netServices.appsFlyerPrefab = Add<AppsFlyerObjectScript>("AppsFlyer", _assets);
            // Both values come from ProgectConfig constants.
            _netServices.appsFlyerPrefab.devKey = ProgectConfig.APPSFLYER_DEV_KEY;
            _netServices.appsFlyerPrefab.appID = ProgectConfig.APP_ID;

            // One trail object is shared by both the arrow and the stone config.
            var trail = Add<TrailRenderer>("ArrowTrail", _assets).gameObject;
            // The arrow does 10 damage and is destroyed on collision. The stone does 20, outlives
            // collisions and gets a ProjectileStone.
            _arrow = Projectile(Shot("Arrow", new Vector3(0.1f, 0.1f, 1f)), trail, 10, false);
            _stone = Projectile(Shot("Stone", new Vector3(0.5f, 0.5f, 0.5f)), trail, 20, true);
            // Must come after the projectiles: Character gives remote units _arrow, and
            // BuildConfig reads _stone.
            _config = BuildConfig();
            // Registers a fresh material under the path "Materials/Cell" in Resources.assets. It
            // is a different instance from the cell materials made in LevelGroupPopup.
            Resources.assets["Materials/Cell"] = Mat("Cell");
        }

        private static Config BuildConfig()
        {
            var c = ScriptableObject.CreateInstance<Config>();
            // The two arrays line up by index: self layer 10 (player) pairs with mask 2048
            // (enemies), and self layer 11 (enemy) pairs with mask 1024 (players).
            c.selfLayer = new[] { PlayerLayer, EnemyLayer };
            c.enemyMask = new LayerMask[] { 1 << EnemyLayer, 1 << PlayerLayer };
            // 2048 | 1 = 2049: enemies plus layer 0, the ground. Props on layer 12 fall outside
            // it.
            c.stoneMask = (1 << EnemyLayer) | 1;
            c.playerControllType = PlayerControllType.A;
            // Upgrade ids 0, 1 and 2 for knight, warrior and mage. The default kind is the knight
            // config object itself.
            c.knightConfig = Kind(0);
            c.warriorConfig = Kind(1);
            c.mageConfig = Kind(2);
            c.defaultKind = c.knightConfig;
            // A non-null kind config puts each of these prefabs on the player layer. Index 0, the
            // Stickman, is read elsewhere for the ragdolls, the slingshot and experience.
            c.CharacterPrefabs = new[]
            {
                Character("Stickman", UnitAttackType.Melee, 100, 10, c.knightConfig),
                Character("UpgradedStickman", UnitAttackType.Melee, 150, 15, c.warriorConfig),
                Character("Ninja", UnitAttackType.Remote, 80, 10, c.mageConfig)
            };
            // A null config puts these on the enemy layer. Only the Orc is set to attack the door
            // alone.
            _enemies = new[]
            {
                Character("Orc", UnitAttackType.Melee, 60, 8, null, attackOnlyDoor: true),
                Character("OrcArcher", UnitAttackType.Remote, 40, 6, null)
            };
            // This is the same GameObject as the stone config's prefab, not a copy.
            c.StonePpefab = _stone.prefab;
            c.Boomerang = Shot("Boomerang", new Vector3(0.6f, 0.1f, 0.6f));
            c.Boomerang.AddComponent<RayDataBigBossView>();
            c.playerTeamMaterial = Mat("PlayerTeam");
            c.arrowHitScale = Vector3.one * 0.5f;
            c.arrowConfig = new ArrowConfig { stepLength = 20 };
            c.enemy = new EnemyConfig { canExitOfAttackDoorIfSelfHit = true };
            c.characters = new CharactersConfig();
            // The same UpgradeConfig object also becomes the first entry of the popup's upgrades
            // below.
            c.upgrade = Upgrade(PlayerUpgradeService.unitsId, CharacterConfig.Type.Knight);
            c.level = new LevelConfig { levels = new[] { "Level 1", "Level 2", "Level 3" }, reward = 25 };
            // Three level names, so maxLevel is 3.
            c.maxLevel = c.level.levels.Length;
            c.playerExperience = Experience(c.CharacterPrefabs[0]);
            c.levelGroupConfig = LevelGroups(c.level.levels);
            c.upgradePopupConfig = ScriptableObject.CreateInstance<UpgradePopupConfig>();
            c.upgradePopupConfig.unitsMaxLevel = 5;
            c.upgradePopupConfig.minLevelForShow = 2;
            c.upgradePopupConfig.upgrades = new[]
            {
                c.upgrade, Upgrade(PlayerUpgradeService.hpId, CharacterConfig.Type.Warrior), Upgrade(PlayerUpgradeService.damageId, CharacterConfig.Type.Mage)
            };
            c.wavePointSharedConfig = ScriptableObject.CreateInstance<WavePointSharedConfig>();
            c.wavePointSharedConfig.maxScoreAdd = 1;
            c.wavePointSharedConfig.getWaveUnitsCountConfig = new WavePointSharedConfig.GetWaveUnitsCountConfig
            {
                needPlayerUnitsLevelForApply = 1,
                methodAConfig = new WavePointSharedConfig.GetWaveUnitsCountConfig.MethodAConfig { unitsLevelMinuend = 1 },
                methodBConfig = new WavePointSharedConfig.GetWaveUnitsCountConfig.MethodBConfig { termMin = 0, termMax = 2 }
            };
            c.specialUnitButtonConfig = ScriptableObject.CreateInstance<SpecialUnitButtonConfig>();
            // Refers to lockItems[0], the Unit item, so playerExperience must be built before this
            // line.
            c.specialUnitButtonConfig.list = new[] { new SpecialUnitButtonConfig.Item { level = 0, availableItems = new[] { c.playerExperience.lockItems[0] } } };
            c.specialUnitButtonConfig.HasSpecialUnitButton = true;
            c.specialUnitButtonConfig.waitClickTime = 5;
            // Each chained assignment writes the same value to both the button config and Config.
            c.specialUnitButtonConfig.levelsAndDelayByRv = c.levelsAndDelayByRv = 2;
            c.specialUnitButtonConfig.levelsCountAndDelayByRv = c.levelsCountAndDelayByRv = 4;
            c.specialUnitButtonConfig.delayBetweenRv = c.delayBetweenRv = 0.5f;
            c.specialUnitButtonConfig.purchase = "special_unit";
            c.adsConfig = Ads();
            return c;
        }

        private static CharacterConfig Kind(int upgradeId)
        {
            var kind = ScriptableObject.CreateInstance<CharacterConfig>();
            kind.upgradeId = upgradeId;
            return kind;
        }

        private static UpgradeConfig Upgrade(int id, CharacterConfig.Type type)
        {
            // One cost instance is shared by the units, hp and damage entries of each upgrade.
            var cost = new UpgradeConfig.Cost { costLevel1 = 10, costLevel2 = 20, costLevel3 = 40, costAddLevel4_9 = 15, costAddLevel10_Infinity = 25 };
            return new UpgradeConfig
            {
                id = id, maxLevel = 5, characterType = type,
                units = new UpgradeConfig.Units { cost = cost },
                hp = new UpgradeConfig.Hp { cost = cost, multiplier = 10 },
                damage = new UpgradeConfig.Damage { cost = cost, multipler = 2 }
            };
        }

        private static PlayerExperienceConfig Experience(CharacterView unit)
        {
            var e = ScriptableObject.CreateInstance<PlayerExperienceConfig>();
            e.lockItems = new[] { LockItem(PlayerLockItemConfig.Type.Unit, unit), LockItem(PlayerLockItemConfig.Type.Arrow, null), LockItem(PlayerLockItemConfig.Type.Stone, null) };
            // Experience is 10 * n * (n + 1) / 2 for level n = i + 1: levels 1, 2 and 3 need 10,
            // 30 and 60.
            e.experiencePerLevel = Enumerable.Range(0, 3).Select(i => new PlayerExperienceConfig.ExperiencePerLevelItem { level = i + 1, experience = 10 * (i + 1) * (i + 2) / 2, pos = i }).ToArray();
            // One queue sprite for each BulletTypes value, named after that value.
            e.QueueSprites = System.Enum.GetValues(typeof(BulletTypes)).Cast<BulletTypes>()
                .Select(type => new PlayerExperienceConfig.QueueSprite { QueueType = type, Sprite = new Sprite { name = type.ToString() } }).ToList();
            return e;
        }

        /// <summary>
        /// A lock item of the one slingshot's queue, queue 0.
        /// </summary>
        private static PlayerLockItemConfig LockItem(PlayerLockItemConfig.Type type, CharacterView prefab)
        {
            var item = ScriptableObject.CreateInstance<PlayerLockItemConfig>();
            item.type = type;
            item.characterPrefab = prefab;
            // One Sprite object fills all three sprite fields.
            item.sprite = item.spriteBackground = item.slingshotQueueSprite = new Sprite { name = type.ToString() };
            item.textForWinScreen = type.ToString();
            return item;
        }

        private static LevelGroupConfig LevelGroups(string[] levels)
        {
            var g = ScriptableObject.CreateInstance<LevelGroupConfig>();
            g.cellBossIcon = new Sprite { name = "Boss" };
            g.cellMarkIcon = new Sprite { name = "Mark" };
            g.NextLevel = new Sprite { name = "NextLevel" };
            g.LastLevel = new Sprite { name = "LastLevel" };
            g.passedColor = Color.green;
            g.currentColor = Color.yellow;
            g.nextColor = Color.gray;
            // A single group holds all of the levels passed in.
            g.groups = new[] { new LevelGroupConfig.Group { name = "Forest", sprites = new[] { new Sprite { name = "Forest" } }, levels = levels, forRounds = true } };
            g.BgGroupsSprite = new[] { new Sprite { name = "ForestBg" } };
            g.GroupCount = 1;
            g.TotalWorlds = 1;
            return g;
        }

        private static AdsConfig Ads()
        {
            // Kept as object so that, if AppLovin is a value type, SetValue changes this boxed
            // instance and the cast below reads the change back.
            object applovin = new AdsConfig.AppLovin { sdkKey = "sdk-key" };
            Set(applovin, "android", new AdsConfig.AppLovin.Platform { interstitialKey = "inter", rewardedKey = "rewarded", bannerKey = "banner" });
            return new AdsConfig { applovin = (AdsConfig.AppLovin)applovin, interstitialCooldownInSeconds = 30, minLevelForRewardedVideos = 1 };
        }

        private static CharacterView Character(string name, UnitAttackType attack, int health, int damage, CharacterConfig config, bool attackOnlyDoor = false)
        {
            var v = Add<CharacterView>(name, _assets);
            var go = v.gameObject;
            go.tag = "Unit";
            // The layer follows the config alone: units with a kind config are players and units
            // without one are enemies.
            go.layer = config != null ? PlayerLayer : EnemyLayer;
            v.animator = go.AddComponent<Animator>();
            v.navAgent = go.AddComponent<NavMeshAgent>();
            var body = go.AddComponent<BoxCollider>();
            body.center = new Vector3(0, 0.9f, 0);
            // The box is 1.8 tall, centred at 0.9, so it stands on y 0 at the root's position.
            body.size = new Vector3(0.6f, 1.8f, 0.6f);
            // Kinematic, so physics forces don't move the unit.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<TargetView>();
            go.AddComponent<ContainerCharacterResfForFx>();
            go.AddComponent<CharacterAnim>().characterView = v;
            go.AddComponent<FocusPointHolder>().focusPoint = Point("FocusPoint", v.transform, 0, 1, 0);
            v.bodyMeshRenderer = Add<SkinnedMeshRenderer>("Body", v.transform);
            v.bodyMeshRenderer.sharedMaterial = Mat(name);
            v.blowPoint = Point("BlowPoint", v.transform, 0, 1, 0.5f);
            v.topFxPoint = Point("TopFx", v.transform, 0, 2.2f, 0);
            v.arrowParent = Point("ArrowParent", v.transform, 0, 1.2f, 0);
            v.healthBar = Add<HealthBar_InstanceCanvas>("HealthBar", v.transform);
            // The private fill image is set through Set by field name.
            Set(v.healthBar, "barImage", Img("Fill", v.healthBar.transform));
            var eye = Add<SphereCollider>("EyeArea", v.transform);
            // Sight trigger with radius 8, the same as the remote attack distance below.
            eye.radius = 8;
            eye.isTrigger = true;
            v.eyeArea = eye.gameObject.AddComponent<EyeArea>();
            eye.GetComponent<Rigidbody>().isKinematic = true;
            v.unitAttackType = attack;
            // Melee units attack at 1.5 and remote units at 8. Only remote units get the arrow
            // config.
            v.meeleAttackDistance = attack == UnitAttackType.Melee ? 1.5f : 8;
            v.projectile = attack == UnitAttackType.Remote ? _arrow : null;
            v.health = health;
            v.damage = damage;
            v.attackOnlyDoor = attackOnlyDoor;
            v.config = config;
            v.deadMaterial = Mat("Dead");
            // Each character gets its own ragdoll asset named after it, for example "OrcRagdoll".
            v.characterRagdollPrefab = Ragdoll(name + "Ragdoll");
            return v;
        }

        private static CharacterRagdollWrapper Ragdoll(string name)
        {
            var w = Add<CharacterRagdollWrapper>(name, _assets);
            w.bodyMeshRenderer = Add<SkinnedMeshRenderer>("Body", w.transform);
            w.ragdoll1 = Add<CharacterRagdoll>("Ragdoll1", w.transform);
            w.ragdoll1.animator = w.ragdoll1.gameObject.AddComponent<Animator>();
            // Rig returns a single hips body, so the blend bones and the velocity body all refer
            // to that one bone.
            w.ragdoll1.rbBones = Rig(w.ragdoll1.transform, out w.ragdoll1.hipsForward);
            w.ragdoll1.blendBones = w.ragdoll1.rbBones.Select(b => b.transform).ToArray();
            w.ragdoll1.standUpDuration = 0.5f;
            w.checkVelocityBody = w.ragdoll1.rbBones[0];
            w.gameObject.AddComponent<RayData>().Rigidbody = w.checkVelocityBody;
            w.gameObject.AddComponent<RayDataView>().Speed = 12;
            w.gameObject.AddComponent<RayDataBigBossView>();
            w.ragdoll2 = Add<CharacterRagdoll2>("Ragdoll2", w.transform);
            w.ragdoll2.gameObject.AddComponent<Animator>();
            // blendBones and blendPosition are the same array instance.
            w.ragdoll2.blendBones = w.ragdoll2.blendPosition = Rig(w.ragdoll2.transform, out w.ragdoll2.hipsForward).Select(b => b.transform).ToArray();
            w.ragdoll2SlingshotState = ScriptableObject.CreateInstance<CharacterRagdoll2State>();
            w.ragdoll2SlingshotState.ragdollName = name;
            // One rotation and one position per blend bone, so both arrays always match blendBones
            // in length.
            w.ragdoll2SlingshotState.rotations = w.ragdoll2.blendBones.Select(b => Quaternion.Euler(-60, 0, 0)).ToArray();
            w.ragdoll2SlingshotState.positions = w.ragdoll2.blendBones.Select(b => b.localPosition).ToArray();
            return w;
        }

        private static Rigidbody[] Rig(Transform parent, out Transform hipsForward)
        {
            var hips = Add<Rigidbody>("Hips", Point("Rig", parent, 0, 0, 0));
            // The hips are lifted to height 1 under the Rig point, and hipsForward sits 0.2 ahead
            // of them.
            hips.transform.localPosition = new Vector3(0, 1, 0);
            hips.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.8f, 0.3f);
            hipsForward = Point("HipsForward", hips.transform, 0, 0, 0.2f);
            return new[] { hips };
        }

        /// <summary>
        /// A projectile body the slingshot launches: a solid collider, a rigidbody and a trail.
        /// </summary>
        private static GameObject Shot(string name, Vector3 size)
        {
            var go = Obj(name, _assets);
            // PropLayer keeps the projectile out of stoneMask, so a stone's casts skip the
            // projectile itself.
            go.layer = PropLayer;
            go.AddComponent<BoxCollider>().size = size;
            go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
            go.AddComponent<SpinAnimationObject>();
            // RayData is given the Rigidbody added in this same statement.
            go.AddComponent<RayData>().Rigidbody = go.AddComponent<Rigidbody>();
            var ray = go.AddComponent<RayDataView>();
            ray.Speed = 25;
            ray.Trails = new[] { Add<TrailRenderer>("Trail", go.transform).gameObject };
            return go;
        }

        private static CharacterProjectileConfig Projectile(GameObject prefab, GameObject trail, int damage, bool stone)
        {
            var p = ScriptableObject.CreateInstance<CharacterProjectileConfig>();
            p.prefab = prefab;
            p.trailPrefab = trail;
            p.damage = damage;
            p.lifeTime = 3;
            p.useParabolicTrajectory = true;
            // Only the stone stays alive after a collision; the arrow config asks for destruction.
            p.needDestroyOnCollision = !stone;
            if (stone) prefab.AddComponent<ProjectileStone>().rigidbody = prefab.GetComponent<Rigidbody>();
            return p;
        }

        // ---- helpers for repeated shapes

        private static GameObject Root(string name, bool ui = false)
        {
            var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // Inactive until Build switches on everything in _roots at the end.
            go.SetActive(false);
            _roots.Add(go);
            return go;
        }

        /// <summary>
        /// A child object; under a canvas object it gets a RectTransform, as UI objects have.
        /// </summary>
        private static GameObject Obj(string name, Transform parent, bool active = true)
        {
            var go = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // worldPositionStays false keeps local values, so Point's localPosition is measured
            // from the parent.
            go.transform.SetParent(parent, false);
            // Sets only the object's own flag: a child of an inactive parent stays inactive in the
            // hierarchy even when true.
            go.SetActive(active);
            return go;
        }

        private static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

        private static Transform Point(string name, Transform parent, float x, float y, float z)
        {
            var t = Obj(name, parent).transform;
            t.localPosition = new Vector3(x, y, z);
            return t;
        }

        private static Button Btn(string name, Transform parent, bool active = true)
        {
            var button = Add<Button>(name, parent, active);
            button.gameObject.AddComponent<Image>();
            return button;
        }

        private static T EventBtn<T>(string name, Transform parent) where T : EventButton
        {
            var button = Btn(name, parent).gameObject.AddComponent<T>();
            // The object name doubles as the event name, so renaming the object changes the event
            // it raises.
            button.eventOnDown = name;
            return button;
        }

        private static Image Img(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active);

        private static TextMeshProUGUI Text(string name, Transform parent, string text = "")
        {
            // Labels are always created active; callers that need them hidden switch them off
            // afterwards.
            var label = Add<TextMeshProUGUI>(name, parent);
            label.text = text;
            return label;
        }

        private static ParticleSystem Fx(string name, Transform parent) => Add<ParticleSystem>(name, parent);

        /// <summary>
        /// Each call makes a new material with the Standard shader, so two calls with the same name
        /// give two distinct materials.
        /// </summary>
        private static Material Mat(string name) => new Material(Shader.Find("Standard")) { name = name };

        /// <summary>
        /// Sets a serialized field the inspector would set, private ones included.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            // If no instance field of that name exists, GetField returns null and the call throws
            // a NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
