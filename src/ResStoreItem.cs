using UnityEngine;

namespace Client
{
    /// <summary>
    /// Marks an object taken by PoolService.GetObject, so it is given back to the pool, not lost.
    /// </summary>
    public sealed class ResStoreItem : MonoBehaviour
    {
    }
}
