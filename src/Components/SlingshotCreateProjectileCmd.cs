/*
 * Command to create a slingshot projectile, carrying the queue id that Init sets.
 */
using Client.View;
using Leopotam.Ecs;

namespace Client.Components
{
    public struct SlingshotCreateProjectileCmd
    {
        public int            queueId;
        public void Init(int queueId)
        {
            this.queueId = queueId;
        }
    }
}
