using Leopotam.Ecs;
using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// A tappable target in the scene and the entity it stands for.
    /// </summary>
    public sealed class TargetView : MonoBehaviour
    {
        public EcsEntity BindedEntity;
    }
}
