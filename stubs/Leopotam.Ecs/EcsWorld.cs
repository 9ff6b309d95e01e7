// Stand-in for Leopotam.Ecs's EcsWorld (the library is not on this machine): entities with struct components kept in per-type pools.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Leopotam.Ecs
{
    public sealed class EcsWorld
    {
        readonly List<EntityData> _entities = new List<EntityData>();
        // First in, first out, so a freed id is not handed out again at once.
        readonly Queue<int> _freeIds = new Queue<int>();
        readonly Dictionary<Type, EcsPool> _pools = new Dictionary<Type, EcsPool>();
        readonly Dictionary<Type, EcsFilter> _filters = new Dictionary<Type, EcsFilter>();
        bool _destroyed;

        public EcsEntity NewEntity()
        {
            if (_destroyed)
            {
                throw new InvalidOperationException("The world is destroyed.");
            }
            int id;
            if (_freeIds.Count > 0)
            {
                id = _freeIds.Dequeue();
            }
            else
            {
                id = _entities.Count;
                _entities.Add(new EntityData());
            }
            var data = _entities[id];
            data.Alive = true;
            data.Gen = (ushort)(data.Gen == ushort.MaxValue ? 1 : data.Gen + 1);
            return new EcsEntity(this, id, data.Gen);
        }

        public bool IsAlive() => !_destroyed;

        public void Destroy()
        {
            for (var id = 0; id < _entities.Count; id++)
            {
                if (_entities[id].Alive)
                {
                    DestroyEntity(id);
                }
            }
            _destroyed = true;
        }

        internal bool IsEntityAlive(int id, ushort gen) => id < _entities.Count && _entities[id].Alive && _entities[id].Gen == gen;

        internal EcsEntity EntityOf(int id) => new EcsEntity(this, id, _entities[id].Gen);

        internal EcsPool<T> GetPool<T>() where T : struct
        {
            if (!_pools.TryGetValue(typeof(T), out var pool))
            {
                pool = new EcsPool<T>();
                _pools.Add(typeof(T), pool);
            }
            return (EcsPool<T>)pool;
        }

        internal ref T GetComponent<T>(int id) where T : struct
        {
            var pool = GetPool<T>();
            if (!pool.Has(id))
            {
                pool.Add(id);
                _entities[id].Components.Add(pool);
                pool.NotifyFilters(id);
            }
            return ref pool.Get(id);
        }

        internal void RemoveComponent(int id, EcsPool pool)
        {
            if (!pool.Has(id))
            {
                return;
            }
            pool.Remove(id);
            var components = _entities[id].Components;
            components.Remove(pool);
            pool.NotifyFilters(id);
            if (components.Count == 0)
            {
                Free(id);
            }
        }

        internal void DestroyEntity(int id)
        {
            var components = _entities[id].Components;
            if (components.Count == 0)
            {
                Free(id);
            }
            while (components.Count > 0)
            {
                RemoveComponent(id, components[components.Count - 1]);
            }
        }

        void Free(int id)
        {
            _entities[id].Alive = false;
            _freeIds.Enqueue(id);
        }

        public EcsFilter GetFilter(Type filterType)
        {
            if (!_filters.TryGetValue(filterType, out var filter))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                filter = (EcsFilter)Activator.CreateInstance(filterType, flags, null, new object[] { this }, null);
                _filters.Add(filterType, filter);
                for (var id = 0; id < _entities.Count; id++)
                {
                    if (_entities[id].Alive)
                    {
                        filter.OnEntityChanged(id);
                    }
                }
            }
            return filter;
        }

        sealed class EntityData
        {
            public ushort Gen;
            public bool Alive;
            public readonly List<EcsPool> Components = new List<EcsPool>();
        }
    }

    internal abstract class EcsPool
    {
        internal readonly List<EcsFilter> Filters = new List<EcsFilter>();
        bool[] _has = new bool[256];

        internal bool Has(int id) => id < _has.Length && _has[id];

        internal void Add(int id)
        {
            if (id >= _has.Length)
            {
                Array.Resize(ref _has, Math.Max(id + 1, _has.Length * 2));
            }
            _has[id] = true;
            Reset(id);
        }

        internal void Remove(int id)
        {
            _has[id] = false;
            Reset(id);
        }

        internal void NotifyFilters(int id)
        {
            foreach (var filter in Filters)
            {
                filter.OnEntityChanged(id);
            }
        }

        protected abstract void Reset(int id);
    }

    internal sealed class EcsPool<T> : EcsPool where T : struct
    {
        // Items live in fixed-size chunks that never move, so a ref returned by Get stays valid while the pool grows.
        const int ChunkBits = 8;
        static readonly IEcsAutoReset<T> AutoReset = (object)default(T) as IEcsAutoReset<T>;
        T[][] _chunks = new T[4][];

        internal ref T Get(int id) => ref _chunks[id >> ChunkBits][id & ((1 << ChunkBits) - 1)];

        protected override void Reset(int id)
        {
            var chunk = id >> ChunkBits;
            if (chunk >= _chunks.Length)
            {
                Array.Resize(ref _chunks, Math.Max(chunk + 1, _chunks.Length * 2));
            }
            _chunks[chunk] ??= new T[1 << ChunkBits];
            ref var item = ref Get(id);
            if (AutoReset != null)
            {
                AutoReset.AutoReset(ref item);
            }
            else
            {
                item = default;
            }
        }
    }
}
