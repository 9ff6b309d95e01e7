/*
 * Runs the game from command-line steps without scene files. It gives the data path a default,
 * starts the first scene through Scenes, then applies each argument in order as one step and
 * prints a status line after it. A step is a click, a press, a GUI action, a tap or a frame count.
 * Each input step advances one simulated frame so that its effect shows before the status is
 * printed.
 */
using System;
using System.Globalization;
using System.IO;
using Leopotam.Ecs.Ui.Systems;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host: does Unity's part for the game. Builds the scenes, runs frames and feeds the input
    /// given on the command line, and prints what a player would see after each step.
    /// </summary>
    public static class Program
    {
        public const float FrameTime = 1f / 60f;

        public static int Main(string[] args)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_PATH")))
            {
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "slingshot-example"));
            }

            Start();
            foreach (var step in args)
            {
                Run(step);
                // Printed after the step's frames. A step that throws leaves Main before its line
                // is printed and before Quit runs.
                Console.WriteLine($"[{step}] {Status.Line()}");
            }

            EngineLoop.Quit();
            return 0;
        }

        /// <summary>
        /// Starts the app as a phone would: the init scene, which loads the game scene.
        /// </summary>
        public static void Start()
        {
            EngineLoop.Reset();
            SceneManager.sceneNames = Scenes.Names;
            SceneManager.sceneBuilder = Scenes.Build;
            Scenes.Build(Scenes.Names[0]);
        }

        public static void Run(string step)
        {
            // Splits at the first colon only: "gui:Label=a:b" gives the verb "gui" and the
            // argument "Label=a:b". Without a colon the whole step is the verb and the argument is
            // empty.
            var colon = step.IndexOf(':');
            var verb = colon < 0 ? step : step.Substring(0, colon);
            var arg = colon < 0 ? "" : step.Substring(colon + 1);
            switch (verb)
            {
                case "click":
                    var target = Find(arg);
                    Emitter().Click(target);
                    // GetComponents looks only at the target object itself, not at its children.
                    // Each handler gets an event built with a null EventSystem.
                    foreach (var handler in target.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>())
                    {
                        handler.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
                    }
                    Frames(1);
                    break;
                case "down":
                    Emitter().Down(Find(arg));
                    Frames(1);
                    break;
                case "gui":
                    var eq = arg.IndexOf('=');
                    if (eq < 0) GUI.PressButton(arg);
                    else GUI.SetText(arg.Substring(0, eq), arg.Substring(eq + 1));
                    Frames(1);
                    break;
                case "tap":
                    var xy = arg.Split(',');
                    // Invariant culture makes "540.5,960" parse the same under every locale. The
                    // pressed state lasts one frame; the release is recorded, but no frame runs
                    // until the next step.
                    Input.SetMouse(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)), true);
                    Frames(1);
                    Input.SetMouse(Input.mousePosition, false);
                    break;
                default:
                    // Any other step must be a plain count: "120" runs 120 frames, two seconds at
                    // 1/60 s. An unknown verb such as "swipe:1" throws a FormatException here.
                    Frames(int.Parse(step, CultureInfo.InvariantCulture));
                    break;
            }
        }

        public static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineLoop.Step(FrameTime);
                EngineLoop.Gui();
            }
        }

        private static EcsUiEmitter Emitter()
        {
            return UnityEngine.Object.FindObjectOfType<EcsUiEmitter>() ?? throw new InvalidOperationException("no EcsUiEmitter in the scene");
        }

        public static GameObject Find(string name)
        {
            // GameObject.Find sees only active objects, so a button under an inactive screen can't
            // be targeted until that screen is shown.
            return GameObject.Find(name) ?? throw new ArgumentException($"no active scene object named {name}");
        }
    }
}
