/*
 * On Awake, loads the saves into the shared Service slot, then creates the network services from
 * their prefab.
 */
using Cyvazo;
using UnityEngine;

namespace Client
{
    public sealed class ServicesInit : MonoBehaviour
    {
        public NetServicesInit netServicesPrefab;

        public void Awake()
        {
            Service<SaveService>.Set(SaveService.Load());
            Instantiate(netServicesPrefab);
        }
    }
}
