using UnityEngine;

namespace Client.Components.Cmd
{
    /// <summary>
    /// Sends the special units flying to these points.
    /// </summary>
    public struct SpecialMultiFly
    {
        public Vector3[] points;
    }
}
