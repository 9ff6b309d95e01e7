using UnityEngine;

namespace Client.Components.Cmd
{
    /// <summary>
    /// Sends the item's special unit to each of these points, where it joins the player's team.
    /// </summary>
    public struct SpecialMultiFly
    {
        public Vector3[] points;
        public PlayerLockItemConfig item;
    }
}
