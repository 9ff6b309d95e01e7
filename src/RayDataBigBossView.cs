using UnityEngine;

namespace Client
{
    /// <summary>
    /// Launches its projectile along the given Euler angles at the speed of its RayDataView.
    /// </summary>
    public sealed class RayDataBigBossView : MonoBehaviour
    {
        public void StartShootEvent(Vector3 eulerAngles)
        {
            transform.rotation = Quaternion.Euler(eulerAngles);
            var rigidbody = GetComponent<RayData>().Rigidbody;
            rigidbody.isKinematic = false;
            rigidbody.velocity = transform.forward * GetComponent<RayDataView>().Speed;
        }
    }
}
