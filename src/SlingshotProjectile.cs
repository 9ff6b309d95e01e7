using UnityEngine;

namespace Client
{
    /// <summary>
    /// A projectile object of the slingshot and its type.
    /// </summary>
    [System.Serializable]
    public sealed class SlingshotProjectile
    {
        public BulletTypes Type;
        public GameObject View;

        public Transform Transform => View.transform;
    }
}
