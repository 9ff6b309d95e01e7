/*
 * Holds one LayerMask; a default value selects no layers at all.
 */
using UnityEngine;

namespace Client.Components
{
    public struct HitLayerTag
    {
        public LayerMask arrowLayer;
    }
}
