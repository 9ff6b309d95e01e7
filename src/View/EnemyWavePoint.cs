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

        [Serializable]
        public sealed class Item
        {
            [SerializeField] public float delay;
            [SerializeField] public CharacterView prefab;
            [SerializeField] public int count;
            [SerializeField] public bool ignoreOverrideCount;
        }

        private void OnDrawGizmos()
        {
#if UNITY_EDITOR
            Gizmos.DrawIcon(transform.position, "EnemyWavePoint.png");
#endif
        }
    }
}
