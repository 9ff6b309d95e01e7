using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    /// <summary>
    /// None is first so that a zero or default value means no attack type.
    /// </summary>
    public enum UnitAttackType
    {
        None,
        Remote,
        Melee
    }

    /// <summary>
    /// Tuning and scene references for the slingshot; shots use either arrowConfig or stoneConfig.
    /// </summary>
    public sealed class SlingshotView : MonoBehaviour
    {
        public Animator animatorr;
        public float throwForce;
        public float cooldownDuration;
        public float arrowScatter;
        public float stretchedStateDurationMin;

        public CharacterProjectileConfig arrowConfig;
        public CharacterProjectileConfig stoneConfig;

        public Vector3 characterrRabberOffset;

        [Space]
        public Transform rabberPoint;

        public TrajectoryLine trajectoryView;
        /// <summary>
        /// Layers the trajectory marker is placed against when it finds the ground.
        /// </summary>
        public LayerMask trajectotyMarkerGroundMask;
        public Transform trajectoryMarker;

        [Header("Other")]
        public bool needEditorBreakOnShot;
    }
}
