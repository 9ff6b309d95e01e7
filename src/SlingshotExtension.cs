using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client
{
    public static class SlingshotExtension
    {
        /// <summary>
        /// The share of the reload still to go: 1 just after a shot, 0 once charged.
        /// </summary>
        public static float GetCooldown(in EcsEntity entity)
        {
            return entity.Has<SlingshotReload>() ? entity.Get<SlingshotReload>().timer / entity.Get<Slingshot>().view.cooldownDuration : 0f;
        }

        /// <summary>
        /// The entity is passed by read-only reference, so the EcsEntity struct is not copied.
        /// </summary>
        public static bool IsCharged(in EcsEntity entity)
        {
            return entity.Has<Charged>();
        }

        /// <summary>
        /// Takes the Slingshot by ref, so changes land on the stored component.
        /// </summary>
        public static void TrajectoryMarkerUpdatePosition(ref Slingshot c)
        {
            // The marker lies on the ground under the trajectory's end.
            var point = c.view.trajectoryView.GetLastPoint();
            if (Physics.Raycast(point + Vector3.up * 100f, Vector3.down, out var hit, Mathf.Infinity, c.view.trajectotyMarkerGroundMask))
            {
                point = hit.point;
            }
            c.view.trajectoryMarker.position = point;
        }
    }
}
