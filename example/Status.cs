/*
 * Builds a one-line text snapshot of what the UI and game show right now. Line reads every public
 * field of the scene's CanvasView by reflection and lists those whose object is active. It then
 * adds the first coin and level label texts, two bar fill amounts, living characters per team from
 * LivingPerTeam, any greyed buttons and, while the win screen is active, its texts. Without a
 * CanvasView it reports only the current scene.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Client.Components;
using Client.Systems;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// One line of what a player sees: the active screens and popups, the coin and level labels,
    /// the bars' fill amounts and the living characters per team.
    /// </summary>
    public static class Status
    {
        public static string Line()
        {
            var canvas = Object.FindObjectOfType<CanvasView>();
            if (canvas == null) return "scene: " + Scenes.Current;

            var shown = new List<string>();
            foreach (var field in typeof(CanvasView).GetFields())
            {
                // A destroyed component compares equal to null in Unity, so it yields no object
                // rather than throwing.
                var go = field.GetValue(canvas) switch
                {
                    GameObject g => g,
                    Component c => c != null ? c.gameObject : null,
                    _ => null
                };
                // The canvas's own object is skipped, so a field pointing at it is not listed as a
                // screen.
                if (go != null && go.activeInHierarchy && go != canvas.gameObject) shown.Add(field.Name);
            }

            // A button counts as grey when its first graphic uses its grayscale material.
            var grey = Object.FindObjectsOfType<Client.UIButtonStyle>()
                .Where(b => b.graphics.Length > 0 && b.graphics[0].material == b.grayscaleMaterial).Select(b => b.name).ToList();
            var screens = canvas.GetComponent<Canvas>().enabled ? string.Join(",", shown) : "none (canvas off)";
            return $"screens: {screens} | coins: {Label(canvas.coinLabels)} | level: {Label(canvas.levelLabels)}"
                + $" | bars: slingshot {Fill(canvas.slingshotBarImage)} progress {Fill(canvas.gameScreen?.progressBar?.barImage)}"
                + $" | teams: {Teams()}" + (grey.Count > 0 ? $" | grey: {string.Join(",", grey)}" : "")
                + (canvas.winScreen.gameObject.activeInHierarchy ? $" | win: reward {Label(canvas.winScreen.rewardsLabel)} bar {WinText(canvas, "UnlockPercent")}% unlock {WinText(canvas, "UnitLabel")}" : "");
        }

        public static Dictionary<int, int> LivingPerTeam()
        {
            var teams = new Dictionary<int, int>();
            foreach (var view in Object.FindObjectsOfType<CharacterView>())
            {
                // Views whose entity is dead or lacks Character are not counted.
                if (!view.ecsEntity.IsAlive() || !view.ecsEntity.Has<Character>()) continue;
                var team = view.ecsEntity.Get<Character>().teamId;
                // For example, two team-1 views and one team-0 view give {0:1, 1:2}.
                teams[team] = teams.TryGetValue(team, out var count) ? count + 1 : 1;
            }

            return teams;
        }

        private static string Teams()
        {
            var teams = LivingPerTeam();
            // Sorting by team id keeps the order stable, so that example prints "0:1 1:2".
            return teams.Count == 0 ? "none" : string.Join(" ", teams.OrderBy(t => t.Key).Select(t => $"{t.Key}:{t.Value}"));
        }

        private static string WinText(CanvasView canvas, string label) => canvas.winScreen.transform.Find(label).GetComponent<TMPro.TextMeshProUGUI>().text;

        private static string Label(TMPro.TextMeshProUGUI[] labels)
        {
            // Only the first label is read; "-" stands for a null or empty array.
            return labels != null && labels.Length > 0 ? labels[0].text : "-";
        }

        private static string Fill(UnityEngine.UI.Image image)
        {
            // Invariant culture keeps a dot as separator: 0.5 prints "0.50".
            return image != null ? image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "-";
        }
    }
}
