/*
 * Caches the object's TrailRenderer in Awake and clears its drawn trail in ResetForPool, so a
 * reused object draws no streak from its old spot.
 */
using UnityEngine;

namespace Client.View
{
    public sealed class TrailView : MonoBehaviour
    {
        private TrailRenderer _trailRenderer;
        
        private void Awake()
        {
            _trailRenderer = GetComponent<TrailRenderer>();
        }

        public void ResetForPool()
        {
            _trailRenderer.Clear();
        }
    }
}
