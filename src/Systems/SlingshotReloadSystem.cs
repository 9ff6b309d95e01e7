#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Counts each slingshot's reload down until it is charged again, and shows it on the cooldown
    /// bar and the queue popup's bar. A press on the play area starts charging a charged slingshot
    /// with the projectile of its active queue slot; letting the pointer go shoots it and starts the
    /// reload.
    /// </summary>
    internal sealed class SlingshotReloadSystem : IEcsRunSystem
    {
        private EcsFilter<SlingshotReload> _filter = null;
        private EcsFilter<Slingshot, SlingshotQueue, SlingshotProjectiles> _slingshotFilter = null;
        private EcsFilter<SlingshotBulbSpawnRandomCmd> _pressFilter = null;
        private SceneData _sceneData = null;
        private CanvasView _canvas = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var reload = ref _filter.Get1(idx);
                reload.timer -= Time.deltaTime;
                if (reload.timer <= 0)
                {
                    entity.Del<SlingshotReload>();
                    entity.Get<Charged>();
                }
            }

            foreach (var idx in _slingshotFilter)
            {
                var entity = _slingshotFilter.GetEntity(idx);
                ref var slingshot = ref _slingshotFilter.Get1(idx);
                ref var queue = ref _slingshotFilter.Get2(idx);
                if (queue.IsCharging && !Input.GetMouseButton(0))
                {
                    queue.IsCharging = false;
                    entity.Del<Charged>();
                    entity.Get<SlingshotReload>().Init(slingshot.view.cooldownDuration);
                    entity.Get<SlingshotShotCmd>();
                }
                else if (!_pressFilter.IsEmpty() && !queue.IsCharging && SlingshotExtension.IsCharged(entity))
                {
                    var type = _sceneData.GetCurrentProjectileType(ref slingshot);
                    queue.QueuePos = _slingshotFilter.Get3(idx).Views.FindIndex(x => x.Type == type);
                    queue.IsCharging = true;
                    entity.Get<SlingshotCreateProjectileCmd>().Init(queue.QueuePos);
                }

                _canvas.slingshotBarImage.fillAmount = 1f - SlingshotExtension.GetCooldown(entity);
                _canvas.slingshotQueuePopup.SetBarFillAmount(_canvas.slingshotBarImage.fillAmount);
            }
        }
    }
}
