/*
 * Routes UI click events by widget name: Restart queues a Restart entity, sets the main entity's
 * Level to -1 and reloads the sample scene; Settings plays the button animation, calls MuteClick,
 * opens the settings screen and turns the top UI buttons off; Show toggles the settings canvas
 * group and the Mute object together. Clicks with any other name are ignored.
 */
using Client.Components;
using Client.Components.Ui;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems
{
    sealed class UiClickRouterSystem : IEcsRunSystem
    {
        readonly EcsFilter<EcsUiClickEvent> _filter;
        readonly EcsWorld _world;
        readonly SceneData _sceneData;
        readonly CanvasView _canvasView;
        readonly GameService _gameService;

        void IEcsRunSystem.Run(){
            foreach (var i in _filter){
                ref var c = ref _filter.Get1(i);
                switch(c.WidgetName){
                    case "Restart":
                        _world.NewEntity().Get<Restart>();
                        _world.GetMainEntity().Get<Level>().value = -1;
                        UnityEngine.SceneManagement.SceneManager.LoadScene(_sceneData.sampleSceneId);
                        break;
                    case "Settings":
                        _canvasView.settingButtonAnimation.StartAnimation();
                        _gameService.MuteClick();
                        _canvasView.settingsScreen.gameObject.SetActive(true);
                        _gameService.TopUiButtonState(false);
                        break;
                    case "Show":
                        // Any alpha below 1, even a half-faded 0.5, counts as hidden, so the click
                        // shows the group fully and turns Mute on.
                        if(_canvasView.canvasGroupSettings.alpha<1){
                            _canvasView.canvasGroupSettings.alpha = 1;
                            _canvasView.Mute.SetActive(true);
                        }
                        else{
                            _canvasView.canvasGroupSettings.alpha = 0;
                            _canvasView.Mute.SetActive(false);
                        }
                        break;
                }
            }
        }
    }
}
