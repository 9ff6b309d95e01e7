using Client.View;
using UnityEngine;

namespace Client.Systems
{
    /// <summary>
    /// Plain class with no initializers, so every pool field is null until assigned.
    /// </summary>
    public sealed class PoolService
    {
        public Pool ragdollPool;
        public Pool projectile;
        public Pool fx;
    }
}
