// Stand-in for Leopotam.Ecs.Ui's EcsUiEmitter and InjectUi (the library is not on this machine): the host presses scene objects through Click/Down, which raise one-frame event entities.
using System;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

namespace Leopotam.Ecs.Ui.Systems
{
    public class EcsUiEmitter : MonoBehaviour
    {
        internal EcsWorld World;

        public void Click(GameObject sender)
        {
            ref var e = ref NewEvent().Get<EcsUiClickEvent>();
            e.WidgetName = sender.name;
            e.Sender = sender;
        }

        public void Down(GameObject sender)
        {
            ref var e = ref NewEvent().Get<EcsUiDownEvent>();
            e.WidgetName = sender.name;
            e.Sender = sender;
        }

        EcsEntity NewEvent()
        {
            if (World == null || !World.IsAlive())
            {
                throw new InvalidOperationException("EcsUiEmitter has no live world: pass it to EcsSystems.InjectUi first.");
            }
            return World.NewEntity();
        }
    }

    public static class EcsSystemsExtensions
    {
        // Call before Init. The events are removed at the end of each Run, after every system has seen them.
        public static EcsSystems InjectUi(this EcsSystems systems, EcsUiEmitter emitter)
        {
            emitter.World = systems.World;
            systems.AddLate(new RemoveAll<EcsUiClickEvent>());
            systems.AddLate(new RemoveAll<EcsUiDownEvent>());
            return systems;
        }
    }
}
