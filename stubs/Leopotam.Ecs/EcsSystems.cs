// Stand-in for Leopotam.Ecs's EcsSystems and system interfaces (the library is not on this machine): runs systems in order and injects their fields by type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Leopotam.Ecs
{
    public interface IEcsSystem
    {
    }

    public interface IEcsPreInitSystem : IEcsSystem
    {
        void PreInit();
    }

    public interface IEcsInitSystem : IEcsSystem
    {
        void Init();
    }

    public interface IEcsRunSystem : IEcsSystem
    {
        void Run();
    }

    public interface IEcsDestroySystem : IEcsSystem
    {
        void Destroy();
    }

    public interface IEcsPostDestroySystem : IEcsSystem
    {
        void PostDestroy();
    }

    public interface IEcsAutoReset<T> where T : struct
    {
        void AutoReset(ref T c);
    }

    /// <summary>
    /// Unlike Leopotam.Ecs's EcsSystems, this class is not itself a system, so one group cannot be
    /// added to another with Add.
    /// </summary>
    public sealed class EcsSystems
    {
        internal readonly EcsWorld World;
        readonly List<IEcsSystem> _systems = new List<IEcsSystem>();
        readonly List<IEcsSystem> _late = new List<IEcsSystem>();
        readonly List<object> _injections = new List<object>();

        public EcsSystems(EcsWorld world)
        {
            World = world;
        }

        public EcsSystems Add(IEcsSystem system)
        {
            _systems.Add(system);
            return this;
        }

        public EcsSystems OneFrame<T>() where T : struct => Add(new RemoveAll<T>());

        // Runs after every system added with Add, whenever it was registered.
        internal void AddLate(IEcsSystem system) => _late.Add(system);

        public EcsSystems Inject(object obj)
        {
            _injections.RemoveAll(o => o.GetType() == obj.GetType());
            _injections.Add(obj);
            return this;
        }

        public void Init()
        {
            _systems.AddRange(_late);
            _late.Clear();
            foreach (var system in _systems)
            {
                InjectFields(system);
            }
            foreach (var system in _systems)
            {
                (system as IEcsPreInitSystem)?.PreInit();
            }
            foreach (var system in _systems)
            {
                (system as IEcsInitSystem)?.Init();
            }
        }

        public void Run()
        {
            foreach (var system in _systems)
            {
                (system as IEcsRunSystem)?.Run();
            }
        }

        public void Destroy()
        {
            foreach (var system in _systems)
            {
                (system as IEcsDestroySystem)?.Destroy();
            }
            foreach (var system in _systems)
            {
                (system as IEcsPostDestroySystem)?.PostDestroy();
            }
            _systems.Clear();
        }

        void InjectFields(IEcsSystem system)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = system.GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(flags))
                {
                    var fieldType = field.FieldType;
                    if (fieldType == typeof(EcsWorld))
                    {
                        field.SetValue(system, World);
                    }
                    else if (typeof(EcsFilter).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
                    {
                        field.SetValue(system, World.GetFilter(fieldType));
                    }
                    else if (fieldType != typeof(object))
                    {
                        var obj = _injections.Find(o => o.GetType() == fieldType) ?? _injections.Find(fieldType.IsInstanceOfType);
                        if (obj != null)
                        {
                            field.SetValue(system, obj);
                        }
                    }
                }
            }
        }
    }

    sealed class RemoveAll<T> : IEcsRunSystem where T : struct
    {
        readonly EcsFilter<T> _filter = null;

        public void Run()
        {
            for (var i = _filter.GetEntitiesCount() - 1; i >= 0; i--)
            {
                _filter.GetEntity(i).Del<T>();
            }
        }
    }
}
