/*
 * Component pairing a queue id with a list of slingshot projectile views.
 */
using System.Collections.Generic;

namespace Client.Components
{
    public struct SlingshotProjectiles
    {
        public int queueId;
        public List<SlingshotProjectile> Views;
    }
}
