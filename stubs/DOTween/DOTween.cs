// Stand-in for DOTween (DG.Tweening, not on this machine): value tweens advanced each frame by a [DOTween] object's Update, with OnComplete.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update() => DOTween.ManualUpdate(Time.deltaTime);
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal bool started;

        internal bool active = true;

        internal abstract void Begin();
        internal abstract void Apply(float t);
    }

    public sealed class Tweener : Tween
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private readonly float _end;
        private float _start;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            this.duration = duration;
        }

        internal override void Begin() => _start = _getter();

        internal override void Apply(float t) => _setter(_start + (_end - _start) * t);
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            if (_driver == null)
            {
                // A destroyed driver means the engine was reset: tweens of the old run go with it.
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener(getter, setter, endValue, duration);
            _tweens.Add(tween);
            return tween;
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a =>
            {
                var color = getter();
                color.a = a;
                setter(color);
            }, endValue, duration);
        }

        // A tween starts from the value it finds on its first update, as in DOTween; easing is
        // DOTween's default, OutQuad.
        public static void ManualUpdate(float deltaTime)
        {
            // Every live tween moves here, and the driver's Update calls this each frame;
            // DOTween's own ManualUpdate takes a scaled and an unscaled delta and moves only
            // tweens set to UpdateType.Manual.
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (!tween.started)
                {
                    tween.started = true;
                    tween.Begin();
                }
                tween.elapsed += deltaTime;
                var t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
                // A setter that throws escapes ManualUpdate and skips the rest of this frame's
                // tweens; DOTween's safe mode, on by default, catches it and kills that tween.
                tween.Apply(t * (2f - t));
                if (t >= 1f)
                {
                    tween.active = false;
                    tween.onComplete?.Invoke();
                }
            }
            _tweens.RemoveAll(x => !x.active);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
