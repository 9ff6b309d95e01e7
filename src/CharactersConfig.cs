/*
 * Serializable character settings holding one ragdoll lie-down duration, half a second by default.
 */
using System;
using UnityEngine;

namespace Client
{
    [Serializable]
    public sealed class CharactersConfig
    {
        public float ragdollLieDownDuration = .5f;
    }
}
