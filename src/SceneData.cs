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
        [Space]
        public GameDebugWindow debugWindow;

        public ScreenHider screenHider;

        [Space]
        public Transform door;
        public int doorHealth;
        [Space]
        public CameraConfig cameraConfig;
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
