/*
 * Asset holding one projectile kind's settings: damage, lifetime, trajectory and collision flags,
 * plus the prefabs for its body and its trail. New instances can be created from the asset menu.
 */
using System;
using UnityEngine;

namespace Client.View
{
    [Serializable]
    [CreateAssetMenu(fileName = "CharacterProjectileConfig", menuName = "ScriptableObjects/CharacterProjectileConfig", order = 1)]
    public sealed class CharacterProjectileConfig : ScriptableObject
    {
        public int damage;
        public float lifeTime;
        public bool useParabolicTrajectory;
        public bool needDestroyOnCollision;
        public GameObject prefab;
        [Header("Trail")]
        public GameObject trailPrefab;
    }
}
