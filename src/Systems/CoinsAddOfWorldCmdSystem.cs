/*
 * Turns each coin command into a money grant: the coin count goes to the money service and, for
 * camera-canvas commands, to countAddCameraCanvasEffects with the command's id; a new entity then
 * carries an AddMoneyCmd and a PositionCmd built from the skin's top-right money position and the
 * UI multiplier times canvas height.
 */
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems
{
    sealed class CoinsAddOfWorldCmdSystem : IEcsRunSystem
    {
        readonly EcsFilter<CoinsAddOfWorldCmd> _filter;
        readonly EcsWorld _world;
        readonly SceneData _sceneData;
        readonly CanvasView _canvasService;
        readonly MoneyService _moneyService;
        readonly GameService _gameService;

        void IEcsRunSystem.Run(){
            foreach(var i in _filter){
                ref var c = ref _filter.Get1(i);
                // With several commands in one frame, the last one's count is what stays in
                // countCoinsSpawn.
                _moneyService.countCoinsSpawn = c.countCoins;
                switch(c.space){
                    case CoinsAddOfWorldCmd.Space.CameraCanvas:
                        _gameService.countAddCameraCanvasEffects.Set(c.id, c.countCoins).Try();
                        break;
                }

                var entity = _world.NewEntity();
                entity.Get<AddMoneyCmd>() = new AddMoneyCmd(){
                    amount = c.amount,
                };
                entity.Get<PositionCmd>() = new PositionCmd(UIStyle.GetTopRightMoneyPosition(_gameService.saveDatas.levelSaves.skinType), _gameService.cameraContainer.GetMultiplierUI() * _sceneData.rectTransformCanvas.sizeDelta.y);
            }
        }
    }
}
