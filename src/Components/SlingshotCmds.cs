using Client.View;
using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// Asks to fill the empty queue slots of the view.
    /// </summary>
    public struct SlingshotQueueCreate
    {
        public SlingshotView View;
    }

    /// <summary>
    /// The slingshot shoots this frame.
    /// </summary>
    public struct SlingshotShotCmd
    {
    }

    /// <summary>
    /// The queue slots are shown; cleared once the shot side is refilled.
    /// </summary>
    public struct SlingshotQueueShowCmd
    {
    }

    /// <summary>
    /// With Boost set, every projectile pops, not only the first.
    /// </summary>
    public struct SlingshotProjectileUpdate
    {
        public bool Boost;
    }

    public struct SlingshotProjectilesRemove
    {
        public GameObject View;
    }
}
