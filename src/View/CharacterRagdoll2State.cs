/*
 * Asset storing a saved ragdoll pose as arrays of rotations and positions, together with a ragdoll
 * name.
 */
using System;
using UnityEngine;

namespace Client.View
{
    [Serializable]
    [CreateAssetMenu(fileName = "CharacterRagdoll2State", menuName = "ScriptableObjects/CharacterRagdoll2State", order = 1)]
    public sealed class CharacterRagdoll2State : ScriptableObject
    {
        public Quaternion[] rotations;
        public Vector3[] positions;
        public string ragdollName;
    }
}
