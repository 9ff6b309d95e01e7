using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// Destroy what a tap hit, at the world point pos.
    /// </summary>
    public struct RightTapToDestroyCmd
    {
        public Vector3 pos;
    }

    /// <summary>
    /// Spawn a random bulb on the slingshot.
    /// </summary>
    public struct SlingshotBulbSpawnRandomCmd
    {
    }

    /// <summary>
    /// Spawn the special bulb.
    /// </summary>
    public struct SpecialBulbSpawnCmd
    {
    }
}
