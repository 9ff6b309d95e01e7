// Stand-in for Leopotam.Ecs.Ui's event components (the library is not on this machine): one-frame events the EcsUiEmitter raises.
using UnityEngine;

namespace Leopotam.Ecs.Ui.Components
{
    public struct EcsUiClickEvent
    {
        public string WidgetName;
        public GameObject Sender;
    }

    public struct EcsUiDownEvent
    {
        public string WidgetName;
        public GameObject Sender;
    }
}
