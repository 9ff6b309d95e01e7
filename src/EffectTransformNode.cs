using System;
using UnityEngine;

namespace Client
{
    [Serializable]
    public sealed class EffectTransformNode
    {
        /// <summary>
        /// Not: nodes match transforms by index. Contains: a node matches the first transform
        /// whose text contains its key.
        /// </summary>
        public enum FilterType
        {
            Not,
            Contains
        }

        public string key;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }
}
