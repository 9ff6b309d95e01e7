/*
 * On a delete-all command, removes the command and calls OnGiveUp on the view of every wave point;
 * WavePointSystem raises this command when a Many bonus point is given up, and several commands in
 * one frame repeat the calls.
 */
using System;
using Client.Components;
using Client.View;
using Leopotam.Ecs;
using Object = UnityEngine.Object;

using UnityEngine;
using Leopotam.Ecs.Ui.Components;
namespace Client.Systems
{
    sealed class WavePointDeleteAllSystem : IEcsRunSystem
    {
        readonly EcsFilter<WavePointDeleteAllCmd> _cmdFilter;
        readonly EcsFilter<WavePoint> _filter;

        void IEcsRunSystem.Run(){
            foreach(var i in _cmdFilter){
                var entity = _cmdFilter.GetEntity(i);
                entity.Del<WavePointDeleteAllCmd>();
                foreach(var item in _filter){
                    _filter.GetEntity(item).Get<WavePointView>().instance.OnGiveUp();
                }
            }
        }
    }
}
