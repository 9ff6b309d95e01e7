/*
 * Keeps the money labels in step with the balance. It refreshes them at start, adds one coin for
 * each finished coin flight, and refreshes again when the money service is flagged dirty.
 */
using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

namespace Client.Systems
{
    internal sealed class CoinCollectSystem : IEcsRunSystem, IEcsInitSystem
    {
        private EcsFilter<CoinMoverFinishEvent> _finishFilter = null;
        private EcsWorld _world = null;
        private CanvasView _canvas = null;
        private MoneyService _moneyService = null;

        public void Init()
        {
            _moneyService.UpdateMoneyText();
        }

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _finishFilter)
            {
                // Three finish events in one frame add 3.
                _moneyService.amount++;
                _moneyService.UpdateMoneyText();
            }

            // The labels follow the balance whatever changed it.
            if (_moneyService.isDirty) _moneyService.UpdateMoneyText();
        }
    }
}
