/*
 * For each charging slingshot in aim mode A, works out the loaded arrow's aim point in camera
 * space, flags when the remapped depth reaches the upper limit, and redraws the aiming arc mesh
 * through CreateArc. The three remapped values depend only on the player saves, so they are
 * computed once before the loop and shared by every slingshot.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {
    sealed class SlingshotControllASystem : IEcsRunSystem {
        readonly EcsFilter<Slingshot, CameraControll, SlingshotControllA, SlingshotQueue> _filter;
        readonly EcsWorld _world;
        readonly Config _config;
        readonly PlayerSaves _playerSaves;
        
        void IEcsRunSystem.Run() {
            const int projectilePosMinZ = 3;
            const int projectilePosMaxZ = 20;

            // The arrow's own camera-local depth is discarded; this remapped value replaces it for
            // every slingshot in the loop.
            var remappedZ = _playerSaves.LinearRemap(projectilePosMinZ, projectilePosMaxZ);
            var rotY = _playerSaves.LinearRemap(-7, 7);
            var rotX = _playerSaves.LinearRemapClamped(2.3f, 0, 20, 60);
            
            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);
                ref readonly var slingshot = ref _filter.Get1(i);
                ref readonly var camera = ref _filter.Get2(i);
                ref var slingshotControllA = ref _filter.Get3(i);
                ref readonly var queue = ref _filter.Get4(i);
                
                if (queue.IsCharging == false) {
                    continue;
                }

                var projectilePos = camera.View.transform.InverseTransformPoint(slingshot.view.UsedArrow.transform.position);
                projectilePos.z = remappedZ;

                // The mesh is moved onto the arrow and parented to the camera. Its parent then
                // stays non-null, so this branch runs on every charging frame and the mesh keeps
                // following the arrow while aiming.
                if (slingshot.view._curveMesh.transform.parent != null) {
                    slingshot.view._curveMesh.transform.position = slingshot.view.UsedArrow.transform.position;
                    slingshot.view._curveMesh.transform.parent = camera.View.transform;
                }

                // The flag switches at 19.6: a remapped depth of 19.7 sets it, and 19.5 clears it.
                if (projectilePos.z >= projectilePosMaxZ - 0.4f) {
                    slingshotControllA.PlusLimitExceeded = true;
                } else {
                    slingshotControllA.PlusLimitExceeded = false;
                }
                
                var localProjectilePos = projectilePos;
                localProjectilePos.z -= 10;
                // Depth is shifted back by 10. Height is clamped to 2..60 and then lowered by 2,
                // so the arc end lies between 0 and 58; y = 1 becomes 0 and y = 70 becomes 58.
                localProjectilePos.y = Mathf.Clamp(localProjectilePos.y, 2, 60);
                localProjectilePos.y = localProjectilePos.y - 2;

                var curveMesh = slingshot.view._curveMesh;
                var localCurveMesh = curveMesh.linesGenerator.GetMesh();
                var localCurveVertices = localCurveMesh.vertices;
                // The arc starts at the existing mesh's first vertex, and the mesh's last vertex
                // index is passed through to CreateArc.
                var lastIndex = localCurveVertices.Length-1;

                curveMesh.linesGenerator.CreateArc(
                    localCurveVertices[0], 
                    localProjectilePos, 0.1f, 0.59f, 
                    rotX, 
                    projectilePos.z, 
                    20, 
                    rotY, 
                    lastIndex
                );

                slingshot.view._curveMesh = curveMesh;
            }
        }
    }
}
