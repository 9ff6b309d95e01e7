using Client.View;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The slingshot, character and projectile of the shot in flight.
    /// </summary>
    public sealed class BulletCollision : SingletonGameObject<BulletCollision>
    {
        public SlingshotView Slingshot;
        public CharacterView Character;
        public GameObject Projectile;
    }
}
