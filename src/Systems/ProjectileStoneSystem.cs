/*
 * Moves each stone projectile along moveVector at its speed every frame. When anything lies within
 * 15 units ahead, SlingshotReload is added to its entity, and a virtual stone also asks the trail
 * service to destroy its trail. The stone's effect object drifts toward sourceCenter and spins.
 * Entities whose transform is gone are destroyed.
 */
#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    internal sealed class ProjectileStoneSystem : IEcsRunSystem
    {
        private EcsFilter<ProjectileStone> _filter = null;
        private Config _config = null;
        private SceneData _sceneData = null;
        private PoolService _poolService = null;
        private TrailService _trailService = null;

        private Collider[] _colliders = new Collider[18];

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var projectileStone = ref _filter.Get1(idx);
                // Get also attaches ProjectileStoneMotion the first time.
                ref var projectileStoneMotion = ref entity.Get<ProjectileStoneMotion>();
                ref var distToMid = ref projectileStone.distToMid;
                ref var speed = ref projectileStone.speed;
                // This is set before the null check, so the trail service ends the frame holding
                // the last stone processed.
                _trailService.ProjectileStone=projectileStone;
                if (projectileStone.transform == null)
                {
                    entity.Destroy();
                    continue;
                }

                projectileStone.transform.position += projectileStone.moveVector * (Time.deltaTime * speed);
                if (Physics.Raycast(projectileStone.MainCollider.bounds.center, projectileStone.moveVector, out var hitResult, 15))
                {
                    entity.Get<SlingshotReload>();
                    if (projectileStone.isVirtual)
                    {
                        _trailService.DestroyTrail = true;
                    }
                }

                // The effect covers 12% of its remaining gap to sourceCenter each frame,
                // regardless of frame time.
                projectileStone.effectTmp.transform.position=Vector3.Lerp((projectileStone.effectTmp.transform.position ),projectileStone.sourceCenter.position,0.12f);
                if (!projectileStone.effectTmpInitState)
                {
                    projectileStone.effectTmpInitState = true;
                    projectileStone.effectTmp.transform.localRotation *= Quaternion.Euler(0, 45, 0);
                }
                // The 45° turn is applied once; the 5° roll is per frame, which is 300° a second
                // at 60 fps.
                projectileStone.effectTmp.transform.rotation*=Quaternion.Euler(0,0,5);
            }
        }
    }
}
