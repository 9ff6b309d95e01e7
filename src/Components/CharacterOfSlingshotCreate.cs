/*
 * Two components for characters fired from a slingshot. The first is a creation request carrying
 * the ragdoll wrapper, the character view and a trail prefab. The second is a flight component
 * that keeps the ragdoll and view together with step and timing fields, a trail transform, a
 * lifetime and the landing point.
 */
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct CharacterOfSlingshotCreate
    {
        public CharacterRagdollWrapper characterRagdoll;
        public CharacterView  characterView;
        public GameObject trailPrefab;
        
        public void Init(CharacterRagdollWrapper characterRagdoll, CharacterView characterView, GameObject trailPrefab)
        {
            this.characterRagdoll = characterRagdoll;
            this.characterView    = characterView;
            this.trailPrefab = trailPrefab;
        }
    }
    
    public struct CharacterOfSlingshot: Leopotam.Ecs.IEcsAutoReset<CharacterOfSlingshot>
    {
        public int          subState;
        public float        stateTime;
        
        public float        timer;
        public CharacterRagdollWrapper characterRagdoll;
        public CharacterView prefab;
        
        public Transform trail;
        public float     lifetime;
        /// <summary>
        /// The ground point the ragdoll came down on, where its character stands.
        /// </summary>
        public Vector3   landPoint;

        /// <summary>
        /// Init stores the view under prefab and leaves the trail, timers and landPoint unset; the
        /// request's trail prefab is not passed in here, so the trail transform is assigned
        /// separately.
        /// </summary>
        public void Init(CharacterRagdollWrapper characterRagdoll, CharacterView characterView)
        {
            this.characterRagdoll = characterRagdoll;
            this.prefab           = characterView;
        }
        
        public void AutoReset(ref CharacterOfSlingshot c)
        {
        }
    }
}
