using Client.Components;
using Leopotam.Ecs;
using Zenrorex.Mobile.Helpers;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems {
    sealed class GdrpSystem : IEcsRunSystem {
        readonly EcsFilter<GdrpCheckShowCmd> _filter;
        readonly EcsFilter<GdrpScreenShowCmd> _screenShowCmd;
        readonly EcsFilter<GdrpScreen> _screenFilter;
        readonly EcsFilter<EcsUiClickEvent> _clickFilter;
        readonly EcsWorld _world;
        
        readonly NetServiceSaves _netServiceSaves;
        readonly SaveService _saveService;
        readonly AppLovin _appLovin;

        readonly CanvasView _canvasView;
        
        void IEcsRunSystem.Run() {
            CheckShow();
            
            Show();

            Update();
        }

        void CheckShow() {
            var isGdrpEnable = _netServiceSaves.IsGdrpEnable;

            foreach (var i in _filter) {
                ref var entity = ref _filter.GetEntity(i);

                if (!isGdrpEnable) {
                    _world.NewEntity().Get<GdrpScreenInitCmd>();
                }
                else {
                    // Consent accepted once is kept in the saves and not asked again.
                    if (!_appLovin.GdprUserConsentRequired || _netServiceSaves.isGdrpFirstShow) {
                        _world.NewEntity().Get<GdrpScreenInitCmd>();
                    }
                    else {
                        if (!SetupGameHelper.IsStarted) {
                            _world.NewEntity().Get<GdrpScreenShowCmd>();
                        }
                    }
                }

                entity.Destroy();
            }
        }

        void Show() {
            foreach (var i in _screenShowCmd) {
                ref var e = ref _screenShowCmd.GetEntity(i);

                e.Get<GdrpScreen>();
                e.Del<GdrpScreenShowCmd>();

                _canvasView.gdrpScreen.gameObject.SetActive(true);
            }
        }
        
        void Update() {
            foreach (var i in _screenFilter) {
                ref var screen = ref _screenFilter.GetEntity(i);
                
                foreach (var j in _clickFilter) {
                    ref var clickEvent = ref _clickFilter.GetEntity(j);
                    ref var clickData = ref _clickFilter.Get1(j);

                    if (clickData.Sender.name == "AcceptButton") {
#if UNITY_IOS
                            _appLovin.PrivacyPolicyFlowSetPrivacyPolicyUrl("https://studio.example/privacy-policy/");
#endif
                        _appLovin.PrivacyPolicyFlowEnableStatus = MaxSdkBase.ConsentFlowUserGeography.Gdpr;
                        _appLovin.PrivacyPolicyFlowStart();
                        _netServiceSaves.isGdrpFirstShow = true;
                        _saveService.Save();

                        clickEvent.Destroy();

                        screen.Destroy();

                        _canvasView.gdrpScreen.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
