/*
 * A run system whose Run does nothing each frame.
 */
using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

namespace Client.Systems
{
    internal sealed class DebugSystem : IEcsRunSystem
    {
        void IEcsRunSystem.Run()
        {
        }
    }
}
