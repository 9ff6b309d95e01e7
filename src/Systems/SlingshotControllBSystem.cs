/*
 * Aim mode B counterpart of the arc system, without drawing an arc. For each charging slingshot it
 * reads the arrow's camera-local position and overwrites its depth with a value remapped once per
 * frame from the player saves. It keeps the bullet mesh on the arrow, parented to the camera, and
 * sets PlusLimitExceeded when that depth is 19.6 or more.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotControllBSystem : IEcsRunSystem {
        readonly EcsFilter<Slingshot, CameraControll, SlingshotControllB, SlingshotQueue> _filter;
        readonly EcsWorld _world;
        readonly Config _config;
        readonly PlayerSaves _playerSaves;

        void IEcsRunSystem.Run() {
            const int projectilePosMinZ = 3;
            const int projectilePosMaxZ = 20;

            var remapValue = _playerSaves.LinearRemap(projectilePosMinZ, projectilePosMaxZ);
            
            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);
                ref readonly var slingshot = ref _filter.Get1(i);
                ref readonly var camera = ref _filter.Get2(i);
                ref var slingshotControllB = ref _filter.Get3(i);
                ref readonly var queue = ref _filter.Get4(i);
                
                if (queue.IsCharging == false) {
                    continue;
                }
                
                var projectilePos = camera.View.transform.InverseTransformPoint(slingshot.view.UsedArrow.transform.position);
                projectilePos.z = remapValue;

                // After being reparented to the camera the mesh still has a parent, so it is
                // snapped to the arrow on every charging frame.
                if (slingshot.view._bulletMesh.transform.parent != null) {
                    slingshot.view._bulletMesh.transform.position = slingshot.view.UsedArrow.transform.position;
                    slingshot.view._bulletMesh.transform.parent = camera.View.transform;
                }

                if (projectilePos.z >= projectilePosMaxZ - 0.4f) {
                    slingshotControllB.PlusLimitExceeded = true;
                } else {
                    slingshotControllB.PlusLimitExceeded = false;
                }
            }
        }
    }
}
