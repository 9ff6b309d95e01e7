using System;
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;
using UnityEngine.AI;

namespace Client.View
{
    public sealed class CharacterView : MonoBehaviour
    {
        [SerializeField] public Animator animator;
        [SerializeField] public Transform blowPoint;
        [Space]
        [SerializeField] public NavMeshAgent navAgent;
        [Space]
        [SerializeField] public SkinnedMeshRenderer bodyMeshRenderer;
        [Space]
        [SerializeField] public DieType dieType;
        [SerializeField] public UnitAttackType unitAttackType;
        [SerializeField] public CharacterAiType aiType;
        [SerializeField] public float meeleAttackDistance;
        [SerializeField] public int damage;
        [SerializeField] public int health;
        [SerializeField] public bool attackOnlyDoor;
        [SerializeField] public bool useIncreaseDamageAbility;
        [Space]
        [SerializeField] public CharacterMaterialSetter deadMaterialSetter;
        [Header("Optional")]
        [SerializeField] public Transform topFxPoint;
        [SerializeField] public Animator animalAnimator;
        [SerializeField] public HealthBar_InstanceCanvas healthBar;
        [SerializeField] public EyeArea eyeArea;
        [SerializeField] public Transform arrowParent;
        [Header("Configs")]
        [SerializeField] public CharacterConfig config;
        [SerializeField] public Material deadMaterial;
        [SerializeField] public CharacterRagdollWrapper characterRagdollPrefab;
        [SerializeField] public CharacterProjectileConfig projectile;
        [SerializeField] public GameObject bardFxForAlly;

        // Crosslinks
        public EcsEntity ecsEntity;
        public bool isAttached;

        private void OnDrawGizmosSelected()
        {
#if UNITY_EDITOR
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(blowPoint.position, meeleAttackDistance);
#endif
        }

        /// <summary>
        /// The view's entity, made with its Character the first time.
        /// </summary>
        public EcsEntity GetEntity(EcsWorld world)
        {
            if (!ecsEntity.IsAlive())
            {
                ecsEntity = world.NewEntity();
                ecsEntity.Get<Character>().view = this;
            }
            return ecsEntity;
        }

        public void SetTrigger(int id)
            => animator.SetTrigger(id);

        public void SetBool(int id, bool v)
        {
            if (animator == null)
                return;

            animator.SetBool(id, v);
            if (animalAnimator != null)
                animalAnimator.SetBool(id, v);
        }

        public void SetLayer(int v)
            => gameObject.layer = v;

        public void SetDeadMaterial()
        {
            if (deadMaterialSetter != null)
            {
                deadMaterialSetter.Apply();
                return;
            }

            bodyMeshRenderer.material = deadMaterial;
        }

        public void SetBodyMaterial(Material material)
        {
            bodyMeshRenderer.material = material;
        }

        public Transform GetArrowParent()
        {
            return arrowParent;
        }

        public bool CanOverrideSlingshotRabberOffset()
            => topFxPoint != null && eyeArea != null;

        public Vector3 GetSlingshotRabberOffset()
            => (topFxPoint.position - eyeArea.transform.position).normalized;

        public enum DieType
        {
            Default, Horseman1
        }
    }

    [Serializable]
    public sealed class CharacterMaterialSetter
    {
        [Serializable]
        public struct Item
        {
            public Renderer renderer;
            public Material material;
        }

        [SerializeField] public Item[] items;

        public void Apply()
        {
            for (var i = 0; i < items.Length; i++)
            {
                var item = items[i];
                item.renderer.material = item.material;
            }
        }
    }
}
