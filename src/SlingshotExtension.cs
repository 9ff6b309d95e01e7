using Client.Components;
using Leopotam.Ecs;

namespace Client
{
    public static class SlingshotExtension
    {
        public static float GetCooldown(in EcsEntity entity)
        {
            return default;
        }

        /// <summary>
        /// The entity is passed by read-only reference, so the EcsEntity struct is not copied.
        /// </summary>
        public static bool IsCharged(in EcsEntity entity)
        {
            return default;
        }

        /// <summary>
        /// Takes the Slingshot by ref, so changes land on the stored component.
        /// </summary>
        public static void TrajectoryMarkerUpdatePosition(ref Slingshot c)
        {
        }
    }
}
