/*
 * Refreshes every slingshot queue popup each frame from the slingshot in its current slot: slot
 * icons and character coloring, color-state objects, then the reload image's fill, tint and
 * sprite, and last a sample of the snake animation. SlotIconsUpdate and ReloadUpdate each clear
 * needInit while working and leave it true, and OnChargedChange keeps isChargedUpdate in step with
 * the sprite it set.
 */
using Leopotam.Ecs;

namespace Client.Systems
{
    sealed class UiSlingshotQueuePopupSystem : IEcsRunSystem
    {
        readonly EcsFilter<Components.UiSlingshotQueuePopup> _filter;
        readonly EcsFilter<Components.Slingshot, Components.SlingshotQueue> _slingshotFilter;
        readonly PlayerSaves _playerSaves;
        readonly Config _config;


        void IEcsRunSystem.Run(){
            foreach (var i in _filter){
                ref var c = ref _filter.Get1(i);
                // A popup whose currentSlotId gives no slingshot from TryGetInbetweenIndex is left
                // as it was for this frame.
                if(_slingshotFilter.TryGetInbetweenIndex(c.currentSlotId, out int slingshotIndex)){
                    ref var slingshot = ref _slingshotFilter.Get1(slingshotIndex);
                    ref var slingshotQueue = ref _slingshotFilter.Get2(slingshotIndex);
                    var slingshotEntity = _slingshotFilter.GetEntity(slingshotIndex);
                    SlotIconsUpdate(ref c, ref slingshot, ref slingshotQueue);
                    SetColotState(ref c, ref slingshot, ref slingshotQueue);
                    ReloadUpdate(ref c, ref slingshot, slingshotEntity);
                    // ReloadUpdate has just called OnChargedChange for the same entity, so this
                    // call finds isChargedUpdate already matching and changes no sprite.
                    OnChargedChange(ref c, slingshotEntity);
                    c.playableSnake?.SampleAnimation();
                }
            }
        }

        /// <summary>
        /// Icons come from the previous, inbetween and upper queue slots; characters take the
        /// previous slot's lock-item type and characters2 the inbetween slot's, an empty slot
        /// coloring as Coin. Null character lists are skipped.
        /// </summary>
        void SlotIconsUpdate(ref Components.UiSlingshotQueuePopup popup, ref Components.Slingshot slingshot, ref Components.SlingshotQueue slingshotQueue){
            popup.prevInIcon.SetSprite(slingshotQueue.prevInSlot.lockItem.slingshotQueueSprite);
            popup.currentIcon.SetSprite(slingshotQueue.inbetweenQueueSlot.lockItem.slingshotQueueSprite);
            popup.nextInQueueIcon.SetSprite(slingshotQueue.upQueueSlot.lockItem.slingshotQueueSprite);
            popup.needInit = false;
            if(popup.characters!=null)
                foreach(var p in popup.characters){
                    p.ChangeColoringType(!slingshotQueue.prevInSlot.isEmpty? slingshotQueue.prevInSlot.lockItem.type: PlayerLockItemConfig.Type.Coin);
                }
            if(popup.characters2!=null)
                foreach(var p in popup.characters2){
                    p.ChangeColoringType(!slingshotQueue.inbetweenQueueSlot.isEmpty? slingshotQueue.inbetweenQueueSlot.lockItem.type: PlayerLockItemConfig.Type.Coin);
                }
            popup.needInit = true;
            
        }

        /// <summary>
        /// colorStates follow the slingshot's own queueId and colorStates2 the inbetween slot's
        /// lock-item queueId; a null list is skipped.
        /// </summary>
        void SetColotState(ref Components.UiSlingshotQueuePopup popup, ref Components.Slingshot slingshot, ref Components.SlingshotQueue slingshotQueue){
            if(popup.colorStates!=null)
                foreach(var p in popup.colorStates)
                    p.Set(slingshot.queueId);
            if(popup.colorStates2!=null)
                foreach(var p in popup.colorStates2)
                    p.Set(slingshotQueue.inbetweenQueueSlot.lockItem.queueId);
        }

        /// <summary>
        /// With manual reload the fill is loaded characters over list capacity, e.g. 3 of capacity
        /// 4 gives 0.75, and 1 when there is no list or the slingshot is charged; otherwise it is
        /// the progress timer's progress, or 1 without a timer.
        /// </summary>
        void ReloadUpdate(ref Components.UiSlingshotQueuePopup popup, ref Components.Slingshot slingshot, in EcsEntity slingshotEntity){
            if(popup.manualReload){
                popup.reloadImage.fillAmount = (slingshot.characters==null)||(slingshot.charged)?
                    1f:
                    (float)slingshot.characters.Count/slingshot.characters.Capacity;
            }else{
                popup.reloadImage.fillAmount = popup.progressTimer==null?
                    1: popup.progressTimer.progress;
            }
            popup.needInit = false;
            if(popup.manualReload){
                OnChargedChange(ref popup, slingshotEntity);
                if(slingshot.charged){
                    // The tint and chargedMat change only when the color differs, so ChangeActive
                    // runs once per switch rather than every frame.
                    if(popup.reloadImage.color!=popup.chargedColor){
                        popup.reloadImage.color = popup.chargedColor;
                        popup.chargedMat.ChangeActive(true);
                    }
                }else{
                    if(popup.reloadImage.color!=popup.notChargedColor){
                        popup.reloadImage.color = popup.notChargedColor;
                        popup.chargedMat.ChangeActive(false);
                    }
                }
            }else{
                // Automatic reload is always tinted notChargedColor and never changes chargedMat.
                OnChargedChange(ref popup, slingshotEntity);
                if(popup.reloadImage.color!=popup.notChargedColor)
                    popup.reloadImage.color = popup.notChargedColor;
            }
            popup.needInit = true;
        }
        void OnChargedChange(ref Components.UiSlingshotQueuePopup popup, in EcsEntity slingshotEntity){
            // && binds tighter than ||: the active cooldown sprite is used when Charged is
            // present, or when Reload is present without needCharge. isChargedUpdate is false
            // after the active sprite is set and true after the idle one, so each swap happens
            // once.
            if( slingshotEntity.Has<Components.Charged>()
                ||slingshotEntity.Has<Components.Reload>()
                && !slingshotEntity.Get<Components.Reload>().needCharge ){
                if(popup.isChargedUpdate){
                    popup.reloadImage.sprite = popup.background8fps1CooldownActive;
                    popup.isChargedUpdate = false;
                }
            }else{
                if(!popup.isChargedUpdate){
                    popup.reloadImage.sprite = popup.background8fps1Cooldown;
                    popup.isChargedUpdate = true;
                }
            }
        }
    }
}
