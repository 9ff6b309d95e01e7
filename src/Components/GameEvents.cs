using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// A door of the level was destroyed.
    /// </summary>
    public struct DoorDestroyEvent
    {
        public Transform door;
    }

    /// <summary>
    /// No enemy of the level is left alive.
    /// </summary>
    public struct EnemyAllDeadEvent
    {
    }
}
