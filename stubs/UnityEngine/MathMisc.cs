// Stand-in for UnityEngine's Bounds, Ray, Random, AnimationCurve and Keyframe (Unity is not on this machine): real geometry, a seedable generator, Hermite curves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extents = (max - min) * 0.5f;
            center = min + extents;
        }

        public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
    }

    [Serializable]
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction => _direction;
    }


    public static class Random
    {
        private static System.Random _rng = new System.Random();

        /// <summary>
        /// Unity's generator is Xorshift 128, but this stub uses System.Random. The same seed
        /// therefore gives a different sequence of numbers here than in Unity.
        /// </summary>
        public static void InitState(int seed) => _rng = new System.Random(seed);

        // 0..1 with both ends reachable, in 2^24 steps.
        public static float value => _rng.Next(0x1000001) / (float)0x1000000;

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return _rng.Next(minInclusive, maxExclusive);
            }
            return maxExclusive < minInclusive ? _rng.Next(maxExclusive + 1, minInclusive + 1) : minInclusive;
        }

        public static Vector3 insideUnitSphere => InBall(3);
        public static Vector2 insideUnitCircle => InBall(2);

        private static Vector3 InBall(int dimensions)
        {
            Vector3 v;
            do
            {
                v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), dimensions == 3 ? Range(-1f, 1f) : 0f);
            }
            while (v.sqrMagnitude > 1f || v.sqrMagnitude < 1e-6f);
            return v;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get => _keys.ToArray();
            set
            {
                _keys.Clear();
                _keys.AddRange(value ?? Array.Empty<Keyframe>());
                _keys.Sort((p, q) => p.time.CompareTo(q.time));
            }
        }


        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var slope = timeStart == timeEnd ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));


        public float Evaluate(float time)
        {
            var i = _keys.FindIndex(k => k.time > time);
            if (i <= 0)
            {
                return _keys.Count == 0 ? 0f : _keys[i < 0 ? _keys.Count - 1 : 0].value;
            }
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            var dt = k1.time - k0.time;
            var s = (time - k0.time) / dt;
            var s2 = s * s;
            var s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
