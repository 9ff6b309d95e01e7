// Stand-in for UnityEngine's renderers, materials, sprites, meshes, Animator and ParticleSystem (Unity is not on this machine): they draw nothing, only keep what the code sets so it can be read back.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        public static Shader Find(string name)
        {
            if (!_found.TryGetValue(name, out var shader))
            {
                shader = new Shader { name = name };
                _found[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out var id))
            {
                id = _ids.Count + 1;
                _ids[name] = id;
            }
            return id;
        }
    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
        private readonly List<string> _keywords = new List<string>();
        private readonly Dictionary<string, string> _tags = new Dictionary<string, string>();
        private int _renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _values = new Dictionary<int, object>(source._values);
            _offsets = new Dictionary<string, Vector2>(source._offsets);
            _scales = new Dictionary<string, Vector2>(source._scales);
            _keywords = new List<string>(source._keywords);
            _tags = new Dictionary<string, string>(source._tags);
            _renderQueue = source._renderQueue;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor(ColorId);
            set => SetColor(ColorId, value);
        }

        // -1 means "the shader's queue"; every shader here counts as Geometry (2000).
        public int renderQueue
        {
            get => _renderQueue < 0 ? 2000 : _renderQueue;
            set => _renderQueue = value;
        }

        private T Get<T>(int id, T fallback) => _values.TryGetValue(id, out var v) && v is T t ? t : fallback;

        public void SetColor(int id, Color value) => _values[id] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public Color GetColor(int id) => Get(id, id == ColorId ? Color.white : new Color(0f, 0f, 0f, 0f));
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));

        public void SetFloat(int id, float value) => _values[id] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int id) => Get(id, 0f);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));

        // Shader ints are floats underneath, as in Unity.
        public void SetInt(int id, int value) => SetFloat(id, value);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);

        public void SetVector(int id, Vector4 value) => _values[id] = value;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public Vector4 GetVector(int id) => Get(id, new Vector4(0f, 0f, 0f, 0f));
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));

        public void SetTexture(int id, Texture value) => _values[id] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public Texture GetTexture(int id) => Get<Texture>(id, null);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));

        public void SetTextureOffset(string name, Vector2 value) => _offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => _offsets.TryGetValue(name, out var v) ? v : new Vector2(0f, 0f);
        public void SetTextureScale(string name, Vector2 value) => _scales[name] = value;
        public Vector2 GetTextureScale(string name) => _scales.TryGetValue(name, out var v) ? v : new Vector2(1f, 1f);

        public void EnableKeyword(string keyword)
        {
            if (!_keywords.Contains(keyword))
            {
                _keywords.Add(keyword);
            }
        }

        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => _keywords.Contains(keyword);

        public void SetOverrideTag(string tag, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                _tags.Remove(tag);
            }
            else
            {
                _tags[tag] = value;
            }
        }

        public string GetTag(string tag, bool searchFallbacks) => _tags.TryGetValue(tag, out var v) ? v : "";
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get => (Vector3[])_vertices.Clone();
            set => _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _ownsFirst;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set
            {
                SetFirst(value);
                _ownsFirst = false;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set
            {
                _materials = value == null ? new Material[0] : (Material[])value.Clone();
                _ownsFirst = false;
            }
        }

        // Like Unity: the first read copies the shared material so edits stay on this renderer.
        public Material material
        {
            get
            {
                var shared = sharedMaterial;
                if (!_ownsFirst && shared != null)
                {
                    SetFirst(new Material(shared) { name = shared.name + " (Instance)" });
                    _ownsFirst = true;
                }
                return sharedMaterial;
            }
            set
            {
                SetFirst(value);
                _ownsFirst = true;
            }
        }

        private void SetFirst(Material value)
        {
            var copy = new Material[Math.Max(1, _materials.Length)];
            Array.Copy(_materials, copy, _materials.Length);
            copy[0] = value;
            _materials = copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get => _positions.Length;
            set
            {
                var resized = new Vector3[Math.Max(0, value)];
                Array.Copy(_positions, resized, Math.Min(_positions.Length, resized.Length));
                _positions = resized;
            }
        }

        public Vector3 GetPosition(int index) => _positions[index];

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;

        // Writes as many points as both the array and positionCount allow.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        private readonly List<Vector3> _points = new List<Vector3>();

        public bool emitting { get; set; } = true;

        public int positionCount => _points.Count;

        public Vector3 GetPosition(int index) => _points[index];

        public void AddPosition(Vector3 position) => _points.Add(position);

        public void Clear() => _points.Clear();
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
        // Seconds since the state began; clips here have no length, so this is not a fraction.
        public float normalizedTime;

        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();

        // Parameters are runtime state kept per instance (not in a field), so a clone starts from none, as in Unity.
        private static readonly ConditionalWeakTable<Animator, Dictionary<int, object>> _params =
            new ConditionalWeakTable<Animator, Dictionary<int, object>>();
        private int _state;
        private float _stateTime;

        public static int StringToHash(string name)
        {
            unchecked
            {
                var hash = (int)2166136261;
                foreach (var c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                _names[hash] = name;
                return hash;
            }
        }

        public static string HashToName(int hash) => _names.TryGetValue(hash, out var name) ? name : hash.ToString();

        private Dictionary<int, object> Params => _params.GetValue(this, _ => new Dictionary<int, object>());

        private T Get<T>(int id) => Params.TryGetValue(id, out var v) && v is T t ? t : default;

        public void SetBool(int id, bool value) => Params[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => Get<bool>(id);
        public bool GetBool(string name) => GetBool(StringToHash(name));

        public void SetFloat(int id, float value) => Params[id] = value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public float GetFloat(int id) => Get<float>(id);
        public float GetFloat(string name) => GetFloat(StringToHash(name));

        public void SetInteger(int id, int value) => Params[id] = value;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public int GetInteger(int id) => Get<int>(id);
        public int GetInteger(string name) => GetInteger(StringToHash(name));

        // A trigger stays set until reset: there is no state machine here to consume it.
        public void SetTrigger(int id) => Params[id] = true;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => Params[id] = false;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));

        public void Play(int stateNameHash)
        {
            _state = stateNameHash;
            _stateTime = 0f;
        }

        public void Play(string stateName) => Play(StringToHash(stateName));

        public void Update(float deltaTime) => _stateTime += deltaTime;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { shortNameHash = _state, normalizedTime = _stateTime };
        }
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        // Like Unity's module: a handle whose setters write through to its system.
        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float duration
            {
                get => _system._duration;
                set => _system._duration = value;
            }

            public MinMaxCurve startLifetime
            {
                get => _system._startLifetime;
                set => _system._startLifetime = value;
            }

            // With constant curves only, the multiplier is the constant itself.
            public float startLifetimeMultiplier
            {
                get => _system._startLifetime.constant;
                set => _system._startLifetime.constant = value;
            }
        }

        private float _duration = 5f;
        private MinMaxCurve _startLifetime = 5f;

        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public MainModule main => new MainModule(this);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (var system in Affected(withChildren))
            {
                system.isPlaying = true;
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (var system in Affected(withChildren))
            {
                system.isPlaying = false;
            }
        }

        private ParticleSystem[] Affected(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }
}
