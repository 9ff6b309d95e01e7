/*
 * Holds a slingshot's editor-assigned settings and scene references: throw force, cooldown, arrow
 * scatter, arrow and stone projectile configs, trajectory display, queue placeholders and two
 * queue images. The two setters here only swap the sprite shown in the left or right queue image.
 * BulletsOrdered starts as an empty queue on every instance, because Unity does not serialize
 * Queue fields and a field with no initializer would be null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    /// <summary>
    /// None comes first, so it is the default value of a UnitAttackType field.
    /// </summary>
    public enum UnitAttackType
    {
        None,
        Remote,
        Melee
    }

    public sealed class SlingshotView : MonoBehaviour
    {
        public Animator animatorr;
        public float throwForce;
        public float cooldownDuration;
        public float arrowScatter;
        public float stretchedStateDurationMin;

        /// <summary>
        /// Separate configs for the two projectile kinds, arrows and stones.
        /// </summary>
        public CharacterProjectileConfig arrowConfig;
        public CharacterProjectileConfig stoneConfig;

        public Vector3 characterrRabberOffset;
        public CharacterRagdollWrapper characterRagdollPrefab;
        public CharacterView stretchCharacterViewPrefab;

        [Space]
        public Transform rabberPoint;

        public TrajectoryLine trajectoryView;
        public LayerMask trajectotyMarkerGroundMask;
        public Transform trajectoryMarker;

        [Header("Projectiles")]
        public GameObject UsedArrow;
        public Transform ArrowSpawnPosition;
        public CharacterTarget CurrentTarget;
        public Transform StonesTargetObj;
        /// <summary>
        /// Placeholders of the queue positions, one list per projectile kind.
        /// </summary>
        public List<Transform> Stones;
        public List<Transform> StickmanTransforms;
        public List<ArrowBulletView> ArrowBulletsTransforms;
        public List<SlingshotProjectileShootData> ProjectileShootData;
        /// <summary>
        /// Projectiles struck and waiting for their launch, first struck first.
        /// </summary>
        public Queue<SlingshotProjectile> BulletsOrdered = new Queue<SlingshotProjectile>();
        public float LoadingTimer;
        public CurveMesh _curveMesh;
        public GameObject _bulletMesh;

        [Header("Queue")]
        public bool IsLeftQueue;
        public SlingshotQueueData QueueLeft;
        public SlingshotQueueData QueueRight;
        public Image leftQueueImage;
        public Image rightQueueImage;

        [Header("Other")]
        public bool needEditorBreakOnShot;

        /// <summary>
        /// A missing sprite clears the slot's image.
        /// </summary>
        public void SetLeftSprite(PlayerExperienceConfig.QueueSprite sprite)
        {
            leftQueueImage.sprite = sprite == null ? null : sprite.Sprite;
        }

        /// <summary>
        /// Mirrors SetLeftSprite for the right image: a null entry clears the sprite instead of
        /// throwing.
        /// </summary>
        public void SetRightSprite(PlayerExperienceConfig.QueueSprite sprite)
        {
            rightQueueImage.sprite = sprite == null ? null : sprite.Sprite;
        }
    }
}
