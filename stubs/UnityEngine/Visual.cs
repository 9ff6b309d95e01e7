// Stand-in for UnityEngine's renderers, materials, sprites, meshes, Animator and ParticleSystem (Unity is not on this machine): they draw nothing, only keep what the code sets so it can be read back.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Keeps what code sets on visual objects so that it can be read back. Shaders and property ids
    /// are cached by name in static dictionaries shared by every material, and each material stores
    /// its property values under those ids. Renderers hold a material array whose first slot backs
    /// sharedMaterial, and particle systems only flip isPlaying on themselves or their children.
    /// </summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        /// <summary>
        /// Any name yields a shader, which is made once and returned again after that, whereas
        /// Unity returns null for a shader it cannot find.
        /// </summary>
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
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor(ColorId);
            set => SetColor(ColorId, value);
        }

        // Every shader here counts as Geometry (2000).
        public int renderQueue => 2000;

        private T Get<T>(int id, T fallback) => _values.TryGetValue(id, out var v) && v is T t ? t : fallback;

        public void SetColor(int id, Color value) => _values[id] = value;
        public Color GetColor(int id) => Get(id, id == ColorId ? Color.white : new Color(0f, 0f, 0f, 0f));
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
    }

    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set => SetFirst(value);
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set => _materials = value == null ? new Material[0] : (Material[])value.Clone();
        }

        /// <summary>
        /// Only a setter is present here, while Unity's material getter returns an instance copied
        /// from the first material.
        /// </summary>
        public Material material
        {
            set => SetFirst(value);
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
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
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

        // Writes as many points as both the array and positionCount allow.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;

        // No trail points are recorded here, so there are none to clear.
        public void Clear()
        {
        }
    }

    public class Animator : Behaviour
    {
        // Parameters are runtime state kept per instance (not in a field), so a clone starts from none, as in Unity.
        private static readonly ConditionalWeakTable<Animator, Dictionary<int, object>> _params =
            new ConditionalWeakTable<Animator, Dictionary<int, object>>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                var hash = (int)2166136261;
                foreach (var c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        private Dictionary<int, object> Params => _params.GetValue(this, _ => new Dictionary<int, object>());

        public void SetBool(int id, bool value) => Params[id] = value;
        public bool GetBool(int id) => Params.TryGetValue(id, out var v) && v is bool b && b;

        // A trigger stays set: there is no state machine here to consume it.
        public void SetTrigger(int id) => Params[id] = true;

        // No clips run here, so playing a state or stepping time changes nothing read back.
        public void Play(int stateNameHash)
        {
        }

        public void Play(string stateName)
        {
        }

        public void Update(float deltaTime)
        {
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
        }

        // Unity's defaults, which nothing here changes; with a constant curve the multiplier is the constant itself.
        public struct MainModule
        {
            public float duration => 5f;
            public MinMaxCurve startLifetime => new MinMaxCurve(5f);
            public float startLifetimeMultiplier => 5f;
        }

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule();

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
