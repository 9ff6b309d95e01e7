/*
 * Runs the upgrade popup. A show command activates the canvas popup and makes one popup entity
 * holding, for each upgrade view, its character type, upgrade id and a UiButton style entity;
 * clicks on a panel raise its free or premium level, reward an ad from the unlock button, toggle
 * premium mode or close the popup. Ad rewards come back through a WaitRvFinish component whose
 * raised flag an ad handler sets and WaitRvFinishRun consumes. A panel's config is chosen by
 * character type: Knight, Warrior and Mage have their own, any other type uses the default kind.
 */
using System;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems
{
    sealed class UiUpgradePopupSystem : IEcsRunSystem
    {
        readonly EcsWorld _world;
        readonly MoneyService _moneyService;
        readonly LevelSaves _levelSaves;
        readonly UpgradeSaves _upgradeSaves;
        readonly CanvasView _canvas;
        readonly Config _config;
        readonly AppLovin _appLovin;
        readonly UpgradePopupConfig _upgradePopupConfig;
        readonly PlayerUpgradeService _playerUpgradeService;
        static string[] _rvName;
        readonly EcsFilter<Components.UiUpgradeShowCmd> _showFilter;
        readonly EcsFilter<Components.UpgradePopup.UiUpgradePopup> _filter;
        readonly EcsFilter<EcsUiClickEvent> _clickFilter;
        readonly EcsFilter<Components.UpgradePopup.UiUpgradePopup, Components.Diactivate> _diactivateFilter;
        readonly EcsFilter<Components.UpgradePopup.UiUpgradePopup, Components.UpgradePopup.WaitRvFinish> _waitRvFinishFilter;

        /// <summary>
        /// ClickRun runs before HideRun, so a close click is handled in the same frame, and
        /// WaitRvFinishRun runs last to pick up rewards that ad handlers flagged since its previous
        /// run.
        /// </summary>
        void IEcsRunSystem.Run(){
            ShowRun();
            ClickRun();
            HideRun();
            WaitRvFinishRun();
        }

        void ShowRun(){
            foreach(var i in _showFilter){
                ref var c = ref _showFilter.Get1(i);
                var entity = _showFilter.GetEntity(i);
                // The command is removed at once, so each command builds exactly one popup entity.
                entity.Del<Components.UiUpgradeShowCmd>();
                var view = _canvas.upgradePopup;
                view.gameObject.SetActive(true);
                var popup = _world.NewEntity();
                popup.Get<Components.Ui.UiNew>();
                popup.Get<Components.Ui.UiView>().instance = view.gameObject;
                // Each upgrade view appends one entry to this new list in upgradeViews order,
                // which the index lookup in UpdateUiButtons relies on.
                popup.Get<Components.UpgradePopup.UiUpgradePopup>().buttons = new System.Collections.Generic.List<Components.UpgradePopup.UiUpgradePopup.Button>();
                foreach(var ui in view.upgradeViews){
                    UpgradeConfig config;
                    // default is written before Mage, but a switch matches by label, not order, so
                    // Mage still gets mageConfig and only other types fall to the default kind.
                    switch(ui.id){
                        case CharacterConfig.Type.Knight:
                            config = _upgradePopupConfig.ById(_config.knightConfig.upgradeId);
                            break;
                        case CharacterConfig.Type.Warrior:
                            config = _upgradePopupConfig.ById(_config.warriorConfig.upgradeId);
                            break;
                        default:
                            config = _upgradePopupConfig.ById(_config.defaultKind.upgradeId);
                            break;
                        case CharacterConfig.Type.Mage:
                            config = _upgradePopupConfig.ById(_config.mageConfig.upgradeId);
                            break;
                    }
                    ref var p = ref popup.Get<Components.UpgradePopup.UiUpgradePopup>();
                    p.views[ui.id] = ui;
                    p.upgradeIds[ui.id] = config.id;
                    var style = _world.NewEntity();
                    // The style entity wraps view.buttons at the index equal to the number of
                    // buttons so far, so the n-th upgrade view gets the n-th canvas button;
                    // UpdateUiButtons finds the same button again by the view's index in
                    // upgradeViews.
                    style.Get<Components.UiButton>().Init(view.buttons[p.buttons.Count], 0);
                    style.Get<Components.UiButton>().needInit = true;
                    p.buttons.Add(new Components.UpgradePopup.UiUpgradePopup.Button{ styleEntity = style });
                    // UpdateButtonsState shows or hides raiseLevelAndRv by level progress;
                    // UpdateUiButtons then fills the level line, style checks and price text.
                    UpdateButtonsState(ref p, config);
                    
                    UpdateUiButtons(ref p, config);
                }
            }
        }

        void ClickRun(){
            foreach(var i in _clickFilter){
                ref var c = ref _clickFilter.Get1(i);
                // Every click is tested against every panel of every popup, with each panel's
                // config rebuilt the same way as in ShowRun.
                foreach(var j in _filter){
                    ref var p = ref _filter.Get1(j);
                    var popup = _filter.GetEntity(j);
                    foreach(var type in p.views.Keys){
                        UpgradeConfig config;
                        switch(type){
                            case CharacterConfig.Type.Knight:
                                config = _upgradePopupConfig.ById(_config.knightConfig.upgradeId);
                                break;
                            case CharacterConfig.Type.Warrior:
                                config = _upgradePopupConfig.ById(_config.warriorConfig.upgradeId);
                                break;
                            default:
                                config = _upgradePopupConfig.ById(_config.defaultKind.upgradeId);
                                break;
                            case CharacterConfig.Type.Mage:
                                config = _upgradePopupConfig.ById(_config.mageConfig.upgradeId);
                                break;
                        }
                        var premiumLevel = _playerUpgradeService.Level(config.id, true);
                        var freeLevel = _playerUpgradeService.Level(config.id, false);
                        // isUnitsMax blocks raises only for the units upgrade, and only when its
                        // saved level is at the units maximum.
                        var isUnitsMax = config.id == PlayerUpgradeService.unitsId && _upgradePopupConfig.IsUnitsMaxLevel(_upgradeSaves.unitsLevel);
                        // Once the free track is at max, only the premium raise button works; a
                        // click on any object but another panel's button closes the popup.
                        var isPremium = freeLevel>=config.maxLevel;
                        if( isPremium ){
                            if(c.Sender == p.views[type].raiseLevel.gameObject){
                                if(c.WidgetName == p.views[type].raiseLevel.eventOnDown && premiumLevel<config.maxLevel && !isUnitsMax){
                                    // A premium level is bought with money when the balance covers
                                    // its price (a zero price always does); otherwise it waits for
                                    // the ad, and raised is set only when canFinish passes with
                                    // upgradeLevelRvRatio.
                                    if(_moneyService.TakeIfIsSufices(_playerUpgradeService.price(config, premiumLevel))){
                                        // UpgradeLevel(false) applies a premium level; the money
                                        // text and this panel's style and texts are refreshed at
                                        // once.
                                        UpgradeLevel(false, type);
                                        _moneyService.UpdateMoneyText();
                                        UpdateUiButtons(ref p, config);
                                    }
                                    else{
                                        // forFree tells UpgradeWidthId to grant the level, and
                                        // idButton keeps the type as an int so WaitRvFinishRun can
                                        // cast it back.
                                        ref var item = ref popup.Get<Components.UpgradePopup.WaitRvFinish>();
                                        item.forFree = true;
                                        item.idButton = (int)type;
                                        // The handler captures the popup entity by value, because
                                        // ref locals cannot be captured, and looks WaitRvFinish up
                                        // again when the ad ends; if canFinish fails, raised stays
                                        // false and the component keeps waiting.
                                        _appLovin.AddOnSuccessHandler(() => {
                                            if(_appLovin.canFinish(_config.upgradeLevelRvRatio))
                                                popup.Get<Components.UpgradePopup.WaitRvFinish>().raised = true;
                                        });
                                        _appLovin.RequestRewardedInterstitial();
                                    }
                                }
                            } else if(!IsOtherPanelButton(ref p, type, c.Sender)){
                                popup.Get<Components.Diactivate>();
                            }
                        }else{
                            if(c.Sender == p.views[type].raiseLevel.gameObject){
                                if(c.WidgetName == p.views[type].raiseLevel.eventOnDown && !isUnitsMax){
                                    // Free mode always sends a raise through an ad; the level
                                    // itself is granted later by WaitRvFinishRun once raised is
                                    // set.
                                    if(freeLevel<config.maxLevel){
                                        ref var item = ref popup.Get<Components.UpgradePopup.WaitRvFinish>();
                                        item.forFree = true;
                                        item.idButton = (int)type;

                                        _appLovin.AddOnSuccessHandler(() => {
                                            if(_appLovin.canFinish(_config.upgradeLevelRvRatio))
                                                popup.Get<Components.UpgradePopup.WaitRvFinish>().raised = true;
                                        });
                                        _appLovin.RequestRewardedInterstitial();
                                    }
                                    else if(premiumLevel<config.maxLevel){
                                        UpgradeLevel(true, type);
                                    }
                                }
                            }else if(c.Sender == p.views[type].unlock.buttonPremium.gameObject){
                                if(c.WidgetName == p.views[type].unlock.buttonPremium.eventOnDown){
                                    // After a successful ad, UpdateUpgrade gets maxLevel minus the
                                    // freeLevel read at click time, e.g. max 10 and free 3 passes
                                    // 7, and UpgradeWidthId then runs its free path. The popup
                                    // component is fetched again inside the handler because a
                                    // lambda cannot capture the ref local p.
                                    _appLovin.AddOnSuccessHandler(() => {
                                        _playerUpgradeService.UpdateUpgrade(0, config.id, config.maxLevel-freeLevel);
                                        UpgradeWidthId(ref popup.Get<Components.UpgradePopup.UiUpgradePopup>(), config, true, type);
                                    });
                                    _appLovin.RequestRewardedInterstitial();
                                }
                            }else if(c.Sender == p.views[type].switchTo.gameObject){
                                if(c.WidgetName == p.views[type].switchTo.eventOnDown){
                                    // Toggling flips the popup-wide isPremium, stores premium or
                                    // free for this config, and refreshes the buttons of every
                                    // panel, not just this one.
                                    p.isPremium = !p.isPremium;
                                    _playerUpgradeService.UpdateUpgrade(p.isPremium? _config.premium: _config.free, id: config.id);
                                    foreach(var o in p.views){
                                        UpgradeConfig otherConfig;
                                        switch(o.Key){
                                            case CharacterConfig.Type.Knight:
                                                otherConfig = _upgradePopupConfig.ById(_config.knightConfig.upgradeId);
                                                break;
                                            case CharacterConfig.Type.Warrior:
                                                otherConfig = _upgradePopupConfig.ById(_config.warriorConfig.upgradeId);
                                                break;
                                            default:
                                                otherConfig = _upgradePopupConfig.ById(_config.defaultKind.upgradeId);
                                                break;
                                            case CharacterConfig.Type.Mage:
                                                otherConfig = _upgradePopupConfig.ById(_config.mageConfig.upgradeId);
                                                break;
                                        }
                                        UpdateUiButtons(ref p, otherConfig);
                                    }
                                }
                            }else if(c.Sender == p.views[type].close.gameObject){
                                if(c.WidgetName == p.views[type].close.eventOnDown)
                                    popup.Get<Components.Diactivate>();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// True only when sender is one of the four buttons of a panel other than type; this
        /// panel's own buttons and unrelated objects give false.
        /// </summary>
        bool IsOtherPanelButton(ref Components.UpgradePopup.UiUpgradePopup p, CharacterConfig.Type type, UnityEngine.GameObject sender){
            foreach(var o in p.views)
                if(o.Key!=type && (sender == o.Value.raiseLevel.gameObject || sender == o.Value.unlock.buttonPremium.gameObject || sender == o.Value.switchTo.gameObject || sender == o.Value.close.gameObject))
                    return true;
            return false;
        }

        void WaitRvFinishRun(){
            foreach(var i in _waitRvFinishFilter){
                ref var p = ref _waitRvFinishFilter.Get1(i);
                ref var wait = ref _waitRvFinishFilter.Get2(i);
                // Entries whose handler has not set raised keep waiting, and a later click reuses
                // the same component through Get. The flag values are copied before WaitRvFinish
                // is deleted, and the config is found by the stored type's index rather than by
                // the switch used above.
                if(wait.raised){
                    var forFree = wait.forFree;
                    var id = (CharacterConfig.Type)wait.idButton;
                    var entity = _waitRvFinishFilter.GetEntity(i);
                    entity.Del<Components.UpgradePopup.WaitRvFinish>();
                    UpgradeWidthId(ref p, _upgradePopupConfig.Get(_upgradePopupConfig.IndexByCharacterType(id)), forFree, id);
                }
            }
        }
        void HideRun(){
            // Each panel's style entity is destroyed and the popup component removed, so clicks no
            // longer reach it; the entity is marked for destruction with a Hide animation, while
            // the canvas object is switched off straight away.
            foreach(var i in _diactivateFilter){
                ref var c = ref _diactivateFilter.Get1(i);
                var entity = _diactivateFilter.GetEntity(i);
                foreach(var button in c.buttons)
                    button.styleEntity.Destroy();
                entity.Del<Components.UpgradePopup.UiUpgradePopup>();
                entity.Get<Components.Ui.UiWillDestroy>();
                entity.Get<Components.Ui.Animator.Play>().animName = "Hide";
                _canvas.upgradePopup.gameObject.SetActive(false);
            }
        }

        void UpdateButtonsState(ref Components.UpgradePopup.UiUpgradePopup c, UpgradeConfig config){
            // raiseLevelAndRv shows once level minus firstLevelWithScores reaches the
            // int-truncated Lerp threshold, e.g. level 15 with first 5 gives 10, shown for a
            // threshold of 10 or less.
            if( _levelSaves.level - _levelSaves.firstLevelWithScores >=(int) MyMathf.Lerp(_config.levelsAndDelayByRv, _config.levelsCountAndDelayByRv, _config.delayBetweenRv) )
                c.views[config.characterType].raiseLevelAndRv.gameObject.SetActive(true);
            else
                c.views[config.characterType].raiseLevelAndRv.gameObject.SetActive(false);
        }

        void UpdateUiButtons(ref Components.UpgradePopup.UiUpgradePopup c, UpgradeConfig config){
            var premiumLevel = _playerUpgradeService.Level(config.id, true);
            var freeLevel = _playerUpgradeService.Level(config.id, false);
            // The level line is set on every call, before the cache check below.
            c.views[config.characterType].raiseLevel.SetLine(freeLevel, premiumLevel);
            var isPremium = freeLevel>=config.maxLevel;
            // The raise button is greyed by UiButtonSystem: premium levels need the money, free
            // levels an ad.
            ref var style = ref c.buttons[Array.IndexOf(_canvas.upgradePopup.upgradeViews, c.views[config.characterType])].styleEntity.Get<Components.UiButton>();
            // E.g. free 10 of max 10 makes the style require price(config, premiumLevel) in money;
            // free 4 gives money 0 and an ad check instead.
            style.money = isPremium? _playerUpgradeService.price(config, premiumLevel): 0;
            style.checkMoney = isPremium;
            style.checkRv = !isPremium;
            // The view caches the last levels shown, so the switch and price text are rebuilt only
            // when a level changed since the previous call.
            if(freeLevel==c.views[config.characterType].currentFreeLevel &&  premiumLevel == c.views[config.characterType].currentPremiumLevel)
                return ;
            c.views[config.characterType].currentFreeLevel = freeLevel;
            c.views[config.characterType].currentPremiumLevel = premiumLevel;
            if(c.views[config.characterType].unlock.premiumSwitch!=isPremium){
                c.views[config.characterType].unlock.premiumSwitch = isPremium;
            }
            // In premium mode the price of the next premium level is shown; otherwise the default
            // price is shown.
            if(isPremium)
                c.views[config.characterType].unlock.priceText.text = Transliteration.Front(_playerUpgradeService.price(config, premiumLevel).ToString(), TransliterationType.Generic) + " " +  Transliteration.Front("за уровень", TransliterationType.Generic);
            else
                c.views[config.characterType].unlock.priceText.text = Transliteration.Front(_playerUpgradeService.price(config).ToString(), TransliterationType.Generic) + " " +  Transliteration.Front("за уровень", TransliterationType.Generic);
        }

        /// <summary>
        /// Only the forFree path does anything: its level goes to the free track until that is
        /// full, then to the premium one. Premium mode is taken to be on when the switch object
        /// is the popup's current object.
        /// </summary>
        void UpgradeWidthId(ref Components.UpgradePopup.UiUpgradePopup c, UpgradeConfig config, bool forFree, CharacterConfig.Type id){
            if(forFree){
                // The flag is true while the free track has room: free 9 of max 10 takes a free
                // level, free 10 a premium one.
                UpgradeLevel(_playerUpgradeService.Level(config.id, false) < config.maxLevel, id);
                _playerUpgradeService.UpdateUpgrade(c.views[id].switchTo.gameObject == c.current? _config.premium: _config.free, config.id);
                if(c.views[id].unlock.premiumSwitch!=(c.views[id].switchTo.gameObject == c.current)){
                    c.views[id].unlock.premiumSwitch = c.views[id].switchTo.gameObject == c.current;
                }
                UpdateUiButtons(ref c, config);
            }
        }

        void UpgradeLevel(bool forFree, CharacterConfig.Type id){
            var config = _upgradePopupConfig.Get(_upgradePopupConfig.IndexByCharacterType(id));
            // The config comes from IndexByCharacterType; each path applies one level through the
            // service and records it with UpdateUpgrade(0, id, 1), the premium call adding true.
            if(forFree){
                _playerUpgradeService.ApplyUpgradeFree(config);
                _playerUpgradeService.UpdateUpgrade(0, config.id, 1);
            }else{
                _playerUpgradeService.ApplyUpgradePremium(config);
                _playerUpgradeService.UpdateUpgrade(0, config.id, 1, true);
            }
        }
    }
}
