// Stand-in for UnityEngine's Bounds, Ray, Rect, Random, AnimationCurve and Keyframe (Unity is not on this machine): real geometry, a seedable generator, Hermite curves.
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
        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
        public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
        public Vector3 max { get => center + extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extents = (max - min) * 0.5f;
            center = min + extents;
        }

        public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        public bool Contains(Vector3 point) => ClosestPoint(point).Equals(point);

        public bool Intersects(Bounds other)
        {
            Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }

        public Vector3 ClosestPoint(Vector3 point) => Vector3.Min(Vector3.Max(point, min), max);

        public bool IntersectRay(Ray ray) => IntersectRay(ray, out _);

        // Slab method. A ray that starts inside the box reports the (negative) distance back to where it entered.
        public bool IntersectRay(Ray ray, out float distance)
        {
            var tMin = float.NegativeInfinity;
            var tMax = float.PositiveInfinity;
            Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                var t1 = (lo[i] - o[i]) / d[i];
                var t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < tMin || tMax < 0f)
            {
                distance = 0f;
                return false;
            }
            distance = tMin;
            return true;
        }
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
        public Vector3 direction { get => _direction; set => _direction = value.normalized; }

        public Vector3 GetPoint(float distance) => origin + _direction * distance;
    }

    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
        {
        }

        public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Random
    {
        private static System.Random _rng = new System.Random();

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
        public static Vector3 onUnitSphere => InBall(3).normalized;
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

        public int length => _keys.Count;
        public Keyframe this[int index] => _keys[index];

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var slope = timeStart == timeEnd ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        // The new key's tangents follow the slope between its neighbours (smooth), as Unity's AddKey(time, value) does.
        public int AddKey(float time, float value)
        {
            var i = AddKey(new Keyframe(time, value));
            if (i >= 0 && _keys.Count > 1)
            {
                Keyframe p = _keys[Math.Max(i - 1, 0)], n = _keys[Math.Min(i + 1, _keys.Count - 1)];
                var slope = (n.value - p.value) / (n.time - p.time);
                _keys[i] = new Keyframe(time, value, slope, slope);
            }
            return i;
        }

        public int AddKey(Keyframe key)
        {
            if (_keys.Exists(k => k.time == key.time))
            {
                return -1;
            }
            var i = _keys.FindIndex(k => k.time > key.time);
            _keys.Insert(i < 0 ? _keys.Count : i, key);
            return i < 0 ? _keys.Count - 1 : i;
        }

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
