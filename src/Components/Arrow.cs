/*
 * Arrow stores a flying projectile's motion, its positions for casting and the trail, team,
 * damage, hit layer, config and trail object. Init sets motion, team and config, and starts the
 * lifetime from the config.
 */
using Client.View;

namespace Client.Components
{
    public struct Arrow: Leopotam.Ecs.IEcsAutoReset<Arrow>
    {
        public UnityEngine.Vector3  velocity;
        public UnityEngine.Vector3  position;
        public UnityEngine.Vector3  castPrevPosition;
        public bool                 isInit;
        public bool                 useGravity;
        public UnityEngine.Transform transform;
        public float                lifetime;
        public int                  teamId;
        public int                  damage;
        public Leopotam.Ecs.EcsEntity entity;
        public UnityEngine.Vector3  forward;
        public float                positionOffset;
        public HitLayerTag          hitLayerTag;
        public UnityEngine.Vector3  trailPosition;
        public UnityEngine.Vector3  trailForward;

        public CharacterProjectileConfig config;
        
        //view
        public UnityEngine.GameObject trail;

        public void AutoReset(ref Arrow c)
        {
        }

        /// <summary>
        /// Init does not set damage, entity, transform, forward, hitLayerTag or trail, so the
        /// caller sets these separately; the vectors are passed as readonly references.
        /// </summary>
        public void Init(in UnityEngine.Vector3 position, in UnityEngine.Vector3 velocity, int teamId, CharacterProjectileConfig config)
        {
            this.position = position;
            this.velocity = velocity;
            this.config   = config;
            this.teamId   = teamId;
            castPrevPosition = position; 
            // Lifetime is copied into the component, so changing it here leaves config.lifeTime as
            // it was.
            lifetime = config.lifeTime;
            isInit = false;
        }
    }
}
