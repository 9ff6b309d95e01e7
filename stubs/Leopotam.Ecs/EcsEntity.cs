// Stand-in for Leopotam.Ecs's EcsEntity and its extension methods (the library is not on this machine).
using System;

namespace Leopotam.Ecs
{
    public struct EcsEntity : IEquatable<EcsEntity>
    {
        internal int Id;
        internal ushort Gen;
        internal EcsWorld Owner;

        public static readonly EcsEntity Null = default;

        internal EcsEntity(EcsWorld owner, int id, ushort gen)
        {
            Owner = owner;
            Id = id;
            Gen = gen;
        }

        public bool Equals(EcsEntity other) => Id == other.Id && Gen == other.Gen && Owner == other.Owner;

        public override bool Equals(object obj) => obj is EcsEntity other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Id, Gen);

        public override string ToString() => Owner == null ? "Entity-Null" : $"Entity-{Id}:{Gen}";
    }

    public static class EcsEntityExtensions
    {
        public static ref T Get<T>(in this EcsEntity entity) where T : struct
        {
            return ref AliveOwner(entity).GetComponent<T>(entity.Id);
        }

        public static bool Has<T>(in this EcsEntity entity) where T : struct
        {
            return entity.IsAlive() && entity.Owner.GetPool<T>().Has(entity.Id);
        }

        /// <summary>
        /// Del and Destroy on a null or destroyed entity do nothing here, while Leopotam.Ecs in a
        /// debug build throws for a destroyed one.
        /// </summary>
        public static void Del<T>(in this EcsEntity entity) where T : struct
        {
            if (entity.IsAlive())
            {
                entity.Owner.RemoveComponent(entity.Id, entity.Owner.GetPool<T>());
            }
        }

        public static void Destroy(in this EcsEntity entity)
        {
            if (entity.IsAlive())
            {
                entity.Owner.DestroyEntity(entity.Id);
            }
        }

        public static bool IsAlive(in this EcsEntity entity) => entity.Owner != null && entity.Owner.IsEntityAlive(entity.Id, entity.Gen);

        public static int GetInternalId(in this EcsEntity entity) => entity.Id;

        static EcsWorld AliveOwner(in EcsEntity entity)
        {
            if (!entity.IsAlive())
            {
                throw new InvalidOperationException($"{entity} is null or destroyed.");
            }
            return entity.Owner;
        }
    }
}
