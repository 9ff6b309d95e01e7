/*
 * Drives the special unit button tutorial by the state number held in SpecialUnitButtonTutorial.
 * An instance runs either as ClickInterceptor, which advances and reacts to that state, or as
 * Default, which hides every finger effect and text on each run. _type is a single field for the
 * whole instance, so switching it to Default stops interception for all tutorial entities, and
 * from then on the hints are hidden every frame.
 */
using Client.Components;
using Leopotam.Ecs;
using Leopotam.Ecs.Ui.Components;

namespace Client.Systems {
    public sealed class SpecialUnitButtonTutorialSystem : IEcsRunSystem {
        public enum Type {
            ClickInterceptor,
            Default
        }

        Type _type;

        public SpecialUnitButtonTutorialSystem(Type type) {
            _type = type;
        }
        
        readonly EcsFilter<SpecialUnitButtonTutorial> _filter;
        readonly EcsFilter<EcsUiClickEvent> _clickFilter;
        readonly EcsFilter<EcsUiDownEvent> _uiDownFilter;
        
        readonly SceneData _sceneData;

        readonly CanvasView _canvas;
        
        /// <summary>
        /// State values this system reacts to; the only value it writes to the component itself is
        /// 10.
        /// </summary>
        const int nextState = 1;
        const int waitClickSpecUnitBtnState = 10;
        const int waitClickUnitsButtonState = 30;
        const int destroyState = 40;

        void IEcsRunSystem.Run() {
            switch (_type) {
                case Type.ClickInterceptor: {
                    ClickInterceptor();

                    break;
                }

                case Type.Default: {
                    Default();

                    break;
                }
            }
        }

        void Default() {
            foreach (var i in _sceneData.Tutorial.SpecialUnitButton.FingerEffectEventHandlers) {
                i.gameObject.SetActive(false);
            }

            foreach (var i in _sceneData.Tutorial.SpecialUnitButton.TextEventHandlers) {
                i.Hide();
            }
        }

        void ClickInterceptor() {
            var sceneData = _sceneData;
            var tutor = sceneData.Tutorial;
            var specialUnitButtonData = tutor.SpecialUnitButton;

            var fingerEffectEventHandlers = specialUnitButtonData.FingerEffectEventHandlers;

            foreach (var i in _filter) {
                ref var c = ref _filter.Get1(i);

                // State 1 shows the first text and finger, then waits for the press on the button.
                if (c.state == nextState) {
                    c.state = waitClickSpecUnitBtnState;
                    
                    var textEventHandler = specialUnitButtonData.TextEventHandlers[0];
                    
                    textEventHandler.Show();

                    var fingerEffect = fingerEffectEventHandlers[0];
                    
                    fingerEffect.gameObject.SetActive(true);

                    continue;
                }

                // State 10 waits for a down event and a click in the same frame, both sent by the
                // first finger effect's object.
                if (c.state == waitClickSpecUnitBtnState) {
                    foreach (var j in _uiDownFilter) {
                        if (_uiDownFilter.Get1(j).Sender != specialUnitButtonData.FingerEffectEventHandlers[0].gameObject) {
                            continue;
                        }

                        foreach (var k in _clickFilter) {
                            if (_clickFilter.Get1(k).Sender != _uiDownFilter.Get1(j).Sender) {
                                continue;
                            }
                        
                            foreach (var f in fingerEffectEventHandlers) {
                                f.gameObject.SetActive(false);
                            }

                            foreach (var f in specialUnitButtonData.TextEventHandlers) {
                                f.Hide();
                            }
                            
                            // The component's state stays at 10; only the system's mode changes.
                            _type = Type.Default;
                        
                            break;
                        }
                        
                        // Only the first down event from that object is checked; this break ends
                        // the search whether or not a matching click was found.
                        break;
                    }
                    
                    continue;
                }

                // Uses the second text and the third finger effect, so both handler lists must
                // have those indices.
                if (c.state == waitClickUnitsButtonState) {
                    _type = Type.Default;
                    
                    var textEventHandler = specialUnitButtonData.TextEventHandlers[1];
                    
                    textEventHandler.Show();

                    var fingerEffect = specialUnitButtonData.FingerEffectEventHandlers[2];
                    
                    fingerEffect.gameObject.SetActive(true);
                }

                // Completes the module: the entity is destroyed, the complete state is recorded in
                // scene data, and every hint and the close button visual are hidden.
                if (c.state == destroyState) {
                    _filter.GetEntity(i).Destroy();

                    sceneData.AddTutorialState(Tutorial.ModulesState.Complete);

                    foreach (var v in fingerEffectEventHandlers) {
                        v.gameObject.SetActive(false);
                    }

                    foreach (var t in specialUnitButtonData.TextEventHandlers) {
                        t.Hide();
                    }

                    specialUnitButtonData.CloseButtonVisual.SetActive(false);
                }
            }
        }
    }
}
