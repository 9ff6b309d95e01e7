/*
 * Turns coin spawn commands into coin objects on the HUD that fly to the coin counter. Each
 * CoinsAddOfWorldCmd creates a coin object and a CoinMoveComponent; the move loop advances each
 * coin along a curve and adds a CoinMoverFinishEvent after one second. The finish loop then adds
 * the coins to the player's data, plays a short effect and destroys the coin. The loops run in
 * this order, so a coin that finishes is handled in the same frame.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {

    public sealed class CoinParticlesSystem : IEcsRunSystem {
        private EcsFilter<CoinMoverFinishEvent> _finishFilter;
        private EcsFilter<CoinsAddOfWorldCmd> _addOfWorld;
        private EcsFilter<CoinMoveComponent> _coinMoveFilter;
        private EcsWorld _world;
        private SceneData _sceneData;
        private readonly Quaternion instantiateRotation = Quaternion.Euler(0, 180, 0);


        public void Run() {

            for(int i=0; i < _addOfWorld.GetEntitiesCount(); i++) {
                ref var eventData = ref _addOfWorld.Get1(i);
                ProcessSpawn(eventData);
            }

            // Each coin flies along the move curve for a second, then finishes.
            foreach (var i in _coinMoveFilter) {
                ref var coin = ref _coinMoveFilter.Get1(i);
                coin.time += Time.deltaTime;
                // Vector2.Lerp drops z and clamps the curve value to the 0 to 1 range.
                coin.transform.position = Vector2.Lerp(coin.startPosition, coin.targetPosition, _sceneData.coinPartilcesView.moveCurve.Evaluate(coin.time));
                // Get adds the finish event only if it is missing, so later frames do not add a
                // second one.
                if (coin.time >= 1f) _coinMoveFilter.GetEntity(i).Get<CoinMoverFinishEvent>();
            }

            // Finished coins are destroyed inside the loop, so it walks from the last index down.
            for(int i= _finishFilter.GetEntitiesCount() - 1; i >= 0; i--) {
                Process(i);
            }
        }

        void ProcessSpawn(CoinsAddOfWorldCmd cmd) {
            var go = Object.Instantiate(_sceneData.coinPrefab, _sceneData.hudRoot, false);
            var wasPosition = Vector3.zero;
            switch (cmd.space) {
                case CoinsAddOfWorldCmd.Space.CameraCanvas:
                    // For camera canvas input the world start point is read back after placement.
                    go.transform.localPosition = cmd.position;
                    wasPosition = go.transform.position;
                    break;
                // World input is converted to a HUD-local point for placement, while the flight
                // starts from the world position as given. Any other space value leaves the start
                // at zero.
                case CoinsAddOfWorldCmd.Space.World:
                    var uiPosition = UiPositionConverter.WorldToHudRootLocal(cmd.position);
                    go.transform.localPosition = uiPosition;
                    wasPosition = cmd.position;
                    break;
            }
            
            ref var component = ref _world.NewEntity().Get<CoinMoveComponent>();
            component.time = 0;
            component.startPosition = wasPosition;
            // Every coin flies to the first target position.
            component.targetPosition = _sceneData.coinPartilcesView.targetPositions[0].position;
            component.amount = cmd.amount;
            component.transform = go.transform;
            // The callback is invoked once the coin has been spawned, not when it arrives.
            cmd.callback?.Invoke();
        }

        void Process(int i) {
            ref var entity = ref _finishFilter.GetEntity(i);
            // The mover is copied, as its transform is used after the entity is destroyed.
            var component = entity.Get<CoinMoveComponent>();

            // add coins
            PlayerData.Instance.Coins += component.amount;

            // fx
            var fxObj = Object.Instantiate(_sceneData.fxCoinFinished, _sceneData.hudRoot, false);
            fxObj.transform.position = component.transform.position;
            Object.Destroy(fxObj, 1.5f);

            // destroying
            entity.Destroy();
            Object.Destroy(component.transform.gameObject);
        }
    }
}
