/*
 * Runs a special-unit offer button. A Show command builds a button entity for the first available
 * item at the saved level with a WaitClick deadline, after which the process type becomes clickRv;
 * on a click, ApplyUnit hides the button and spawns a SpecialMultiFly with the stored fly points
 * and item, at once or from a rewarded interstitial's success handler. Run's order tags clicks
 * before the view update that applies them, and Hide runs last so a Hide added earlier in the
 * frame is handled that same frame.
 */
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;
using UnityEngine;

namespace Client.Systems
{
    sealed class UiSpecialUnitButtonSystem : IEcsRunSystem
    {
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Show> _showCmd;
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Button> _buttonFilter;
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Button, Components.Ui.SpecialUnitButton.WaitClick> _previewWaitClickFilter;
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Button, Components.Ui.SpecialUnitButton.WaitRv> _previewWaitRvFilter;
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Button, Components.Ui.SpecialUnitButton.Hide> _hideFilter;
        readonly EcsFilter<Components.Ui.SpecialUnitButton.Button, Components.Ui.SpecialUnitButton.UpdateViewActive> _updateViewACtiveFilter;
        readonly EcsFilter<EcsUiClickEvent> _clickEvent;
        readonly EcsWorld _world;
        readonly CanvasView _canvas;
        readonly SpecialUnitButtonConfig _config;
        readonly GameService _gameService;
        readonly AppLovin _appLovin;
        readonly LevelSaves _levelSaves;

        void IEcsRunSystem.Run(){
            Show();
            Click();
            UpdateActiveView();
            WaitClick();
            WaitRv();
            Hide();
        }

        void Show(){
            foreach(var i in _showCmd){
                // Copied rather than taken by ref, so flyToPoint is read from the copy after Show
                // is deleted on the next line.
                var c = _showCmd.Get1(i);
                var entity = _showCmd.GetEntity(i);
                entity.Del<Components.Ui.SpecialUnitButton.Show>();
                var button = _canvas.specialUnitButton;
                // When the level's config entry has no availableItems the button object is
                // switched off and no entity is made for this command.
                var items = _config.GetItemWithLevel(_levelSaves.level).availableItems;
                if(items == null){
                    button.instace.gameObject.SetActive(false);
                    continue;
                }
                var e = _world.NewEntity();
                // UiView and UiNew hand the existing canvas button to the general UI systems;
                // Button keeps the fly points and the item, whose sprite is copied onto the
                // button.
                e.Get<Components.Ui.UiView>().instance = button.instace.gameObject;
                e.Get<Components.Ui.UiNew>();
                e.Get<Components.Ui.SpecialUnitButton.Button>().ui = button.instace;
                e.Get<Components.Ui.SpecialUnitButton.Button>().points = c.flyToPoint;
                e.Get<Components.Ui.SpecialUnitButton.Button>().item = items[0];
                button.instace.unitSprite = e.Get<Components.Ui.SpecialUnitButton.Button>().item.sprite;
                // UpdateViewActive makes UpdateActiveView set the yes, no and click objects later
                // in this same Run.
                e.Get<Components.Ui.SpecialUnitButton.UpdateViewActive>();
                e.Get<Components.Ui.SpecialUnitButton.WaitClick>()
                    .until = Time.time + _config.waitClickTime;
            }
        }

        /// <summary>
        /// A tap on the button's click object marks it pressed and has its view applied this frame.
        /// </summary>
        void Click(){
            foreach(var i in _buttonFilter){
                foreach(var j in _clickEvent){
                    if(_clickEvent.Get1(j).Sender == _buttonFilter.Get1(i).ui.click.gameObject){
                        // NeedClick stays on the entity; WaitRv checks it before logging the
                        // rvFree sink.
                        _buttonFilter.GetEntity(i).Get<Components.Ui.SpecialUnitButton.NeedClick>();
                        _buttonFilter.GetEntity(i).Get<Components.Ui.SpecialUnitButton.UpdateViewActive>();
                    }
                }
            }
        }

        void UpdateActiveView(){
            foreach(var i in _updateViewACtiveFilter){
                ref var button = ref _updateViewACtiveFilter.Get1(i);
                var entity = _updateViewACtiveFilter.GetEntity(i);
                // The request is consumed first, so the view is recomputed only when a later step
                // adds UpdateViewActive again.
                entity.Del<Components.Ui.SpecialUnitButton.UpdateViewActive>();

                // In autobot mode all three objects are hidden and ApplyUnit is never reached, so
                // no unit comes from this button.
                if(_gameService.autobot){
                    button.ui.no.SetActive(false);
                    button.ui.yes.SetActive(false);
                    button.ui.click.gameObject.SetActive(false);
                    continue;
                }
                // A clickRv button becomes a live yes button once level minus firstLevelWithScores
                // reaches the int-truncated MyMathf.Lerp of the three config values; e.g. level 12
                // with first 4 gives 8, enough for a threshold of 8. Below it, clickRv falls to
                // the switch and shows only no.
                if(    button.processType == Components.Ui.SpecialUnitButton.Button.ProcessTypes.clickRv
                    && _levelSaves.level - _levelSaves.firstLevelWithScores >=(int) MyMathf.Lerp(_config.levelsAndDelayByRv, _config.levelsCountAndDelayByRv, _config.delayBetweenRv) ){
                        button.ui.no.SetActive(false);
                        button.ui.yes.SetActive(true);
                        button.ui.click.gameObject.SetActive(true);
                        // ApplyUnit acts only if some click event exists this frame; otherwise the
                        // yes and click objects just stay visible.
                        ApplyUnit(entity, ref button);
                } else
                switch(button.processType){
                    case Components.Ui.SpecialUnitButton.Button.ProcessTypes.clickFree:
                        button.ui.no.SetActive(false);
                        button.ui.yes.SetActive(false);
                        button.ui.click.gameObject.SetActive(true);
                        ApplyUnit(entity, ref button);
                        break;
                    case Components.Ui.SpecialUnitButton.Button.ProcessTypes.clickRv:
                        button.ui.no.SetActive(true);
                        button.ui.yes.SetActive(false);
                        button.ui.click.gameObject.SetActive(false);
                        break;
                    case Components.Ui.SpecialUnitButton.Button.ProcessTypes.waitTouch:
                        button.ui.no.SetActive(false);
                        button.ui.yes.SetActive(false);
                        button.ui.click.gameObject.SetActive(false);
                        break;
                    case Components.Ui.SpecialUnitButton.Button.ProcessTypes.waitRv:
                        button.ui.no.SetActive(false);
                        button.ui.yes.SetActive(false);
                        button.ui.click.gameObject.SetActive(false);
                        break;
                }
            }
        }

        void WaitClick(){
            foreach(var i in _previewWaitClickFilter){
                ref var c = ref _previewWaitClickFilter.Get1(i);
                ref var w = ref _previewWaitClickFilter.Get2(i);
                // The deadline is inclusive, so a waitClickTime of 0 expires in the same Run as
                // Show, because WaitClick runs after it.
                if(Time.time>=w.until){
                    var entity = _previewWaitClickFilter.GetEntity(i);
                    entity.Del<Components.Ui.SpecialUnitButton.WaitClick>();
                    // Get returns the existing Button here, so only its process type changes and
                    // the points and item are kept.
                    entity.Get<Components.Ui.SpecialUnitButton.Button>().processType = Components.Ui.SpecialUnitButton.Button.ProcessTypes.clickRv;
                    entity.Get<Components.Ui.SpecialUnitButton.UpdateViewActive>();
                }
            }
        }

        void WaitRv(){
            foreach(var i in _previewWaitRvFilter){
                ref var c = ref _previewWaitRvFilter.Get1(i);
                ref var w = ref _previewWaitRvFilter.Get2(i);
                // Once AppLovin reports isInterstitiallyActive the wait ends: Hide is added so
                // Hide() removes the view in this Run, and the rvFree sink is logged only if a
                // press left NeedClick on the entity.
                if(_appLovin.isInterstitiallyActive){
                    var entity = _previewWaitRvFilter.GetEntity(i);
                    entity.Del<Components.Ui.SpecialUnitButton.WaitRv>();
                    entity.Get<Components.Ui.SpecialUnitButton.Button>();
                    entity.Get<Components.Ui.SpecialUnitButton.Hide>();
                    if(entity.Has<Components.Ui.SpecialUnitButton.NeedClick>())
                        _gameService.AnalyticResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, _config.purchase, 1, "bonus", "rvFree");
                }
            }
        }

        void Hide(){
            foreach(var i in _hideFilter){
                ref var c = ref _hideFilter.Get1(i);
                var entity = _hideFilter.GetEntity(i);
                // Button is removed before the view is destroyed, and UiView stays with a null
                // instance; Get adds an empty UiView when none exists, and its null instance skips
                // the destroy.
                entity.Del<Components.Ui.SpecialUnitButton.Hide>();
                entity.Del<Components.Ui.SpecialUnitButton.Button>();
                if(entity.Get<Components.Ui.UiView>().instance!=null){
                    GameObject.Destroy(entity.Get<Components.Ui.UiView>().instance);
                    entity.Get<Components.Ui.UiView>().instance = null;
                }
            }
        }

        /// <summary>
        /// Any click event this frame counts as pressing the button. Points, process type and item
        /// are read before Button is deleted, because deleting it resets the component.
        /// </summary>
        void ApplyUnit(EcsEntity entity, ref Components.Ui.SpecialUnitButton.Button button){
            if(_clickEvent.GetEntitiesCount()>0){
                var points = button.points;
                var processType = button.processType;
                var item = button.item;
                // Re-adding a fresh Button after the delete keeps the entity in Hide()'s Button
                // and Hide filter, so the view is removed later in this Run.
                entity.Del<Components.Ui.SpecialUnitButton.WaitClick>();
                entity.Del<Components.Ui.SpecialUnitButton.WaitRv>();
                entity.Del<Components.Ui.SpecialUnitButton.Button>();
                entity.Get<Components.Ui.SpecialUnitButton.Button>();
                entity.Get<Components.Ui.SpecialUnitButton.Hide>();
                // For clickRv the fly command is made only in the ad success handler, from the
                // captured locals; every other type logs a free sink and makes it immediately.
                if(processType == Components.Ui.SpecialUnitButton.Button.ProcessTypes.clickRv){
                    _appLovin.AddOnSuccessHandler(()=>{
                        _world.NewEntity().Get<Components.Cmd.SpecialMultiFly>() = new Components.Cmd.SpecialMultiFly { points = points, item = item };
                    });
                    _appLovin.RequestRewardedInterstitial(true);
                }
                else{
                    _gameService.AnalyticResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, _config.purchase, 1, "bonus", "free");
                    _world.NewEntity().Get<Components.Cmd.SpecialMultiFly>() = new Components.Cmd.SpecialMultiFly { points = points, item = item };
                }
            }
        }
    }
}
