using System.Collections.Generic;
using Client.View;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// Scene-bound references set in the inspector. Any left unassigned are null at runtime.
    /// </summary>
    public sealed class SceneData : MonoBehaviour
    {
        public Transform cameraTransform;
        public SlingshotView slingshotView;
        public CharacterRagdoll characterRagdoll;
        public GameObject arrowPrefab;
        public EnemyWavePoint enemyWavePoint;
        public EnemyWavePoint[] enemyWavePoints;
        public CoinPartilcesView coinPartilcesView;
        [Space]
        public ParticleSystem stoneFx;
        public ParticleSystem arrowHitFx;
        public ParticleSystem characterBlowFx;
        public ParticleSystem slingshotCreateProjectileFx;
        public TrailRenderer projectileTrailPrefab;
        public TrailView projectileSpecUnitTrailPrefab;
        /// <summary>
        /// Seconds a slingshot takes to charge a projectile.
        /// </summary>
        public const float ProjectileChargingTime = 10f;
        [Space]
        public GameDebugWindow debugWindow;

        public ScreenHider screenHider;
        public Tutorial Tutorial;
        /// <summary>
        /// The tutorial states reached in this scene, in order.
        /// </summary>
        public readonly List<Tutorial.ModulesState> tutorialStates = new List<Tutorial.ModulesState>();
        /// <summary>
        /// Build index of the game scene, loaded again on restart.
        /// </summary>
        public int sampleSceneId;

        [Space]
        public Transform fullSceneRoot;
        public ParticleSystem[] fxSmallBloodPrefabs;
        public float cameraSpeedMultiply;
        [Space]
        public Transform door;
        public int doorHealth;
        /// <summary>
        /// Layers a tap can pick a loot target on.
        /// </summary>
        public LayerMask LootLayer;
        /// <summary>
        /// The intro animator, stepped by hand while enabled.
        /// </summary>
        public Animator leftAnim;
        [Space]
        public Transform inGameSpawnSlot;
        public Transform monsterParent;
        public Transform pushYogaFinishPoint;
        [Space]
        public GameObject coinPrefab;
        public GameObject fxCoinFinished;
        public Transform hudRoot;
        public RectTransform rectTransformCanvas;
        [Space]
        public CameraConfig cameraConfig;

        public void AddTutorialState(Tutorial.ModulesState state)
        {
            tutorialStates.Add(state);
        }

        /// <summary>
        /// The type in the queue slot of the slingshot's active side.
        /// </summary>
        public BulletTypes GetCurrentProjectileType(ref Components.Slingshot c)
        {
            return c.view.IsLeftQueue ? c.view.QueueLeft.Type : c.view.QueueRight.Type;
        }
    }

    /// <summary>
    /// Unlike PlayerLockItemConfig.Type, this has no Stone entry, so not every lock item type maps
    /// here.
    /// </summary>
    [System.Serializable]
    public struct SlingshotQueueItem
    {
        public enum Type
        {
            Unit,
            Arrow
        }
        
        public Type type;
        public CharacterView prefab;
    }
    
}
