/*
 * Component structs for a character's top effect: a hide struct carrying only an EcsEntity, and
 * one holding transforms, EffectTransformNode entries, their filter type and a string-keyed cache.
 */
using System.Collections.Generic;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct CharacterTopFxHide
    {
        public EcsEntity entity;
    }
    
    public struct CharacterTopFx
    {
        public Transform transform;
        public Transform target;
        public EffectTransformNode[] nodes;
        public EffectTransformNode.FilterType filterType;
        public Dictionary<string, int> tmpCache;
    }
}
