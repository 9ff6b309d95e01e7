using System;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.View
{
    public sealed class EnemyWavePoint : MonoBehaviour
    {
        [SerializeField] public bool isActive;
        [SerializeField] public bool useIncrementWaveCountWithLevel;
        [SerializeField] public Item[] list;

        /// <summary>
        /// What a point leaves when it gives up; Many makes every point give up.
        /// </summary>
        public enum BonusTypes
        {
            None,
            Many
        }

        [Serializable]
        public sealed class Item
        {
            [SerializeField] public float delay;
            [SerializeField] public CharacterView prefab;
            /// <summary>
            /// The item's weight over the wave progress 0..1, before its score divides it.
            /// </summary>
            [SerializeField] public AnimationCurve count;
            [SerializeField] public bool ignoreOverrideCount;
            [SerializeField] public float score;
            [SerializeField] public WavePointSharedConfig.ScoreType scoreType;
        }

        /// <summary>
        /// The point is no longer used: it is hidden.
        /// </summary>
        public void OnGiveUp()
        {
            isActive = false;
            gameObject.SetActive(false);
        }

        private void OnDrawGizmos()
        {
#if UNITY_EDITOR
            Gizmos.DrawIcon(transform.position, "EnemyWavePoint.png");
#endif
        }
    }
}
