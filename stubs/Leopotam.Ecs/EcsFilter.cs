// Stand-in for Leopotam.Ecs's EcsFilter<...> (the library is not on this machine): the entities that hold all the included components, kept up to date.
using System;
using System.Collections.Generic;

namespace Leopotam.Ecs
{
    /// <summary>
    /// This filter takes include types only. Leopotam.Ecs filters can also take Exclude types.
    /// </summary>
    public abstract class EcsFilter
    {
        readonly EcsWorld _world;
        readonly Dictionary<int, int> _indexOf = new Dictionary<int, int>();
        readonly List<int> _delayed = new List<int>();
        EcsPool[] _include;
        EcsEntity[] _entities = new EcsEntity[16];
        int _count;
        int _lockCount;

        internal EcsFilter(EcsWorld world)
        {
            _world = world;
        }

        public ref EcsEntity GetEntity(int idx) => ref _entities[idx];

        public int GetEntitiesCount() => _count;

        public bool IsEmpty() => _count == 0;

        public Enumerator GetEnumerator()
        {
            _lockCount++;
            return new Enumerator(this);
        }

        internal void Include(params EcsPool[] pools)
        {
            _include = pools;
            foreach (var pool in pools)
            {
                pool.Filters.Add(this);
            }
        }

        private protected int EntityId(int idx) => _entities[idx].Id;

        internal void OnEntityChanged(int id)
        {
            // Inside a foreach over this filter the change waits for the loop's end, so its indices stay valid.
            if (_lockCount > 0)
            {
                _delayed.Add(id);
            }
            else
            {
                Apply(id);
            }
        }

        void Apply(int id)
        {
            var matches = true;
            foreach (var pool in _include)
            {
                matches &= pool.Has(id);
            }
            if (_indexOf.TryGetValue(id, out var idx))
            {
                if (matches)
                {
                    _entities[idx] = _world.EntityOf(id);
                    return;
                }
                var last = _entities[--_count];
                _entities[idx] = last;
                _indexOf[last.Id] = idx;
                _indexOf.Remove(id);
                _entities[_count] = default;
            }
            else if (matches)
            {
                if (_count == _entities.Length)
                {
                    Array.Resize(ref _entities, _count * 2);
                }
                _entities[_count] = _world.EntityOf(id);
                _indexOf[id] = _count++;
            }
        }

        void Unlock()
        {
            if (--_lockCount == 0 && _delayed.Count > 0)
            {
                foreach (var id in _delayed)
                {
                    Apply(id);
                }
                _delayed.Clear();
            }
        }

        public struct Enumerator : IDisposable
        {
            readonly EcsFilter _filter;
            readonly int _count;
            int _idx;

            internal Enumerator(EcsFilter filter)
            {
                _filter = filter;
                _count = filter._count;
                _idx = -1;
            }

            public int Current => _idx;

            public bool MoveNext() => ++_idx < _count;

            public void Dispose() => _filter.Unlock();
        }
    }

    public sealed class EcsFilter<Inc1> : EcsFilter where Inc1 : struct
    {
        readonly EcsPool<Inc1> _pool1;

        internal EcsFilter(EcsWorld world) : base(world)
        {
            _pool1 = world.GetPool<Inc1>();
            Include(_pool1);
        }

        public ref Inc1 Get1(int idx) => ref _pool1.Get(EntityId(idx));
    }

    public sealed class EcsFilter<Inc1, Inc2> : EcsFilter where Inc1 : struct where Inc2 : struct
    {
        readonly EcsPool<Inc1> _pool1;
        readonly EcsPool<Inc2> _pool2;

        internal EcsFilter(EcsWorld world) : base(world)
        {
            _pool1 = world.GetPool<Inc1>();
            _pool2 = world.GetPool<Inc2>();
            Include(_pool1, _pool2);
        }

        public ref Inc1 Get1(int idx) => ref _pool1.Get(EntityId(idx));

        public ref Inc2 Get2(int idx) => ref _pool2.Get(EntityId(idx));
    }

    public sealed class EcsFilter<Inc1, Inc2, Inc3> : EcsFilter where Inc1 : struct where Inc2 : struct where Inc3 : struct
    {
        readonly EcsPool<Inc1> _pool1;
        readonly EcsPool<Inc2> _pool2;
        readonly EcsPool<Inc3> _pool3;

        internal EcsFilter(EcsWorld world) : base(world)
        {
            _pool1 = world.GetPool<Inc1>();
            _pool2 = world.GetPool<Inc2>();
            _pool3 = world.GetPool<Inc3>();
            Include(_pool1, _pool2, _pool3);
        }

        public ref Inc1 Get1(int idx) => ref _pool1.Get(EntityId(idx));

        public ref Inc2 Get2(int idx) => ref _pool2.Get(EntityId(idx));

        public ref Inc3 Get3(int idx) => ref _pool3.Get(EntityId(idx));
    }

    public sealed class EcsFilter<Inc1, Inc2, Inc3, Inc4> : EcsFilter
        where Inc1 : struct where Inc2 : struct where Inc3 : struct where Inc4 : struct
    {
        readonly EcsPool<Inc1> _pool1;
        readonly EcsPool<Inc2> _pool2;
        readonly EcsPool<Inc3> _pool3;
        readonly EcsPool<Inc4> _pool4;

        internal EcsFilter(EcsWorld world) : base(world)
        {
            _pool1 = world.GetPool<Inc1>();
            _pool2 = world.GetPool<Inc2>();
            _pool3 = world.GetPool<Inc3>();
            _pool4 = world.GetPool<Inc4>();
            Include(_pool1, _pool2, _pool3, _pool4);
        }

        public ref Inc1 Get1(int idx) => ref _pool1.Get(EntityId(idx));

        public ref Inc2 Get2(int idx) => ref _pool2.Get(EntityId(idx));

        public ref Inc3 Get3(int idx) => ref _pool3.Get(EntityId(idx));

        public ref Inc4 Get4(int idx) => ref _pool4.Get(EntityId(idx));
    }
}
