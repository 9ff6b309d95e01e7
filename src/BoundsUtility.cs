using UnityEngine;

namespace Client
{
    public static class BoundsUtility
    {
        /// <summary>
        /// The smallest bounds holding the positions of all given transforms; empty bounds at the
        /// origin for none.
        /// </summary>
        public static void GetRoot(Transform[] transforms, out Bounds bounds)
        {
            bounds = new Bounds(transforms.Length > 0 ? transforms[0].position : Vector3.zero, Vector3.zero);
            for (var i = 1; i < transforms.Length; i++)
            {
                bounds.Encapsulate(transforms[i].position);
            }
        }
    }
}
