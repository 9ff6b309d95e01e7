/*
 * Slingshot state: prefab references and a rubber offset copied from a SlingshotView by Init, a
 * queue id and type, the loaded characters and a charged flag, which the queue popup system reads
 * to fill and tint its reload image.
 */
using System.Collections.Generic;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;
namespace Client.Components
{
    public struct Slingshot : IEcsAutoReset<Slingshot>
    {
        public CharacterRagdollWrapper characterRagdoll;
        public CharacterView stretchedCharacterViewPrefab;
        public bool needInit;
        public int queueId;
        public PlayerLockItemConfig.Type queueType;
        public Vector3 rabberOffset;
        public List<CharacterRagdollWrapper> characters;
        public List<Transform> projectlineTransforms;
        public SlingshotView view;
        public bool charged;
        

        /// <summary>
        /// Only the offset, prefab references and needInit are reset; the lists, view, queue fields
        /// and charged carry over to a reused component.
        /// </summary>
        public void AutoReset (ref Slingshot c) {

            c.rabberOffset = default;
            c.characterRagdoll = null;
            c.stretchedCharacterViewPrefab = null;
            c.needInit = false;
        }

        /// <summary>
        /// Copies the prefab references and rubber offset from the view and holds no projectile yet;
        /// it does not touch needInit.
        /// </summary>
        public void Init(SlingshotView view){
            this.view = view;
            this.characterRagdoll = view.characterRagdollPrefab;
            this.rabberOffset = view.characterrRabberOffset;
            this.stretchedCharacterViewPrefab = view.stretchCharacterViewPrefab;
            this.projectlineTransforms = new List<Transform>();
        }
    }
}
