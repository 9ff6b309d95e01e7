/*
 * Schedules enemy spawns per wave point: once the game is in its Game state a point gets its unit
 * count and a start delay, then alternates between random skip pauses and a repeating timer that
 * spawns one randomly picked sub-item per tick at the spawn slot plus its offset, until remaining
 * reaches zero. WavePointSkipTimerCmd serves as both the start delay and the skip pause.
 */
using System;
using Client.Components;
using Client.View;
using Leopotam.Ecs;
using Object = UnityEngine.Object;

using Cyvazo;
using UnityEngine;
using Leopotam.Ecs.Ui.Components;
namespace Client.Systems
{
    sealed class WavePointSystem : IEcsRunSystem
    {
        readonly EcsFilter<WavePoint> _filter;
        readonly EcsFilter<WavePointSkipTimerCmd> _skipTimerFilter;
        readonly EcsFilter<Game> _gameFilter;
        readonly EcsWorld _world;
        readonly SceneData _sceneData;
        readonly GameService _gameService;
        readonly Config _config;
        readonly UpgradeSaves _upgradeSaves;
        readonly WavePointSharedConfig _wavePointSharedConfig;

        void IEcsRunSystem.Run(){
            foreach(var i in _filter){
                ref var c = ref _filter.Get1(i);
                // Get1(0) takes the first Game entity, so one must exist; before the state is
                // Game, needInit stays set and the point still goes through the rest of the loop.
                if(c.needInit && _gameFilter.Get1(0).IsState(Game.State.Game)){
                    InitWave(ref c, _filter.GetEntity(i));
                }
                if(c.isGaveUp){
                    c.isGaveUp = false;
                    // Only Many points react to giving up: they drop every skip pause, their own
                    // included, and ask WavePointDeleteAllSystem to give up all points; other
                    // points just clear the flag.
                    if(c.bonusItem == EnemyWavePoint.BonusTypes.Many){
                        if(!_skipTimerFilter.IsEmpty())
                            foreach(var j in _skipTimerFilter){
                                _skipTimerFilter.GetEntity(j).Del<WavePointSkipTimerCmd>();
                            }
                        _filter.GetEntity(i).Del<WavePointSkipTimerCmd>();
                        _world.NewEntity().Get<WavePointDeleteAllCmd>();
                        continue;
                    }
                }
                // With none left nothing more spawns and any skip pause is dropped.
                if(c.remaining<=0){
                    _filter.GetEntity(i).Del<WavePointSkipTimerCmd>();
                    continue;
                }

                if(c.repeatTimer!=null){
                    // While a repeat timer runs, skip pauses are not used; each finished tick
                    // spawns one enemy with a push toward pushYogaFinishPoint and counts down.
                    _filter.GetEntity(i).Del<WavePointSkipTimerCmd>();
                    if(c.repeatTimer.isFinish){
                        var position = _sceneData.inGameSpawnSlot.position + c.offset;
                        // c is a ref local, which a lambda cannot capture, so a copy is handed to
                        // GetSpawnCount for each sub-item.
                        var wavePoint = c;
                        var wave = c.subItems.RandomItem(x => GetSpawnCount(ref wavePoint, x));
                        SpawnCharacter(position, _sceneData.inGameSpawnSlot.rotation, wave.prefab);
                        _world.NewEntity().Get<MonsterYogaPushCmd>().whenFinishPosition = _sceneData.pushYogaFinishPoint.position;

                        c.remaining--;
                        c.repeatTimer.Reset();
                    }
                } else {
                    var entity = _filter.GetEntity(i);
                    if(!entity.Has<WavePointSkipTimerCmd>()){
                        // Without a pause each frame rolls skipWaveChance; on success the pause
                        // lasts skipWaveTime plus up to that much again, e.g. 3 s gives 3 to 6 s.
                        if(MyMathf.RandomChanceLimit(c.skipWaveChance)){
                            entity.Get<WavePointSkipTimerCmd>().timer.value = UnityEngine.Time.time + UnityEngine.Random.value*c.skipWaveTime + c.skipWaveTime;
                            continue;
                        }
                    }else{
                        // While paused nothing else runs; when it ends the pause is removed and
                        // the next frame rolls again.
                        if(entity.Get<WavePointSkipTimerCmd>().timer.isFinish)
                            entity.Del<WavePointSkipTimerCmd>();
                        continue;
                    }

                    // The roll failed, so a ping-pong repeat timer is made for remaining ticks,
                    // its delay interpolated by progress startWave/(startAfterWave-1), e.g. round
                    // 4 with maxLevel 9 gives 0.5; the spawn delay range is left null when
                    // progress is exactly 1.
                    c.repeatTimer = _world.NewEntity().Get<Components.Timer>().SetEveryPingPong(
                        rememberValue: false,
                        
                        delayParams: MyMath.GetValueByProgressInterpolated(
                            value: (float) c.startWave/(c.startAfterWave-1),
                            
                            fromFirst: c.startRepeatTime,
                            toFirst: c.minRepeatTime,
                            
                            fromSecond: c.startRepeatTimeAfter,
                            toSecond: c.minRepeatTimeAfter
                        ),

                        spawnDelayParams: c.startAfterWave!=c.startWave+1? new System.Range(
                            c.minSpawnDelay,
                            c.maxSpawnDelay
                        ): (System.Range?) null,
                        
                        count: c.remaining
                    );
                }
            }
        }

        /// <summary>
        /// Once the game starts, the point waits its items' shortest delay, then brings the count
        /// the shared config makes of its items' spawn counts; progress runs over a level group.
        /// </summary>
        void InitWave(ref WavePoint c, EcsEntity entity){
            c.needInit = false;
            c.startWave = c.levelRound;
            c.startAfterWave = _config.maxLevel;
            c.scoreAddMaxWave = _config.maxLevel;
            // The offset is added to the slot's current position at each spawn.
            c.offset = c.view.transform.position - _sceneData.inGameSpawnSlot.position;

            var startCount = 0;
            var delay = float.MaxValue;
            foreach(var item in c.subItems){
                startCount += GetSpawnCount(ref c, item);
                delay = Mathf.Min(delay, item.delay);
            }
            // The summed spawn counts and the units upgrade level give remaining through the
            // shared config.
            c.remaining = _wavePointSharedConfig.getWaveUnitsCountConfig.Get(startCount, _upgradeSaves.unitsLevel);
            entity.Get<WavePointSkipTimerCmd>().timer.value = Time.time + delay;
        }

        /// <summary>
        /// The count curve at the same progress is divided by the item's score plus a MyMathf.Lerp
        /// bonus between minScoreAdd and maxScoreAdd, scaled by the upgrade score and truncated:
        /// curve 12, score 2, bonus 1 and upgrade 1 give 4.
        /// </summary>
        int GetSpawnCount(ref WavePoint c, EnemyWavePoint.Item wave){
            var upgradeScore = _wavePointSharedConfig.GetScore( _upgradeSaves, wave.scoreType );
            return (int)(wave.count.Evaluate((float) c.startWave/(c.startAfterWave-1))/( wave.score + MyMathf.Lerp(_wavePointSharedConfig.minScoreAdd, _wavePointSharedConfig.maxScoreAdd, c.startWave * c.startWave/(c.scoreAddMaxWave * c.scoreAddMaxWave))) * upgradeScore);
        }

        void SpawnCharacter(Vector3 position, Quaternion rotation, CharacterView prefab){
            var entityCharaccter = GameExtension.CreateCharacter(_world, _sceneData, _gameService, _config, prefab, position, rotation, Idents.Team.EnemyId);

            // Made an enemy under monsterParent, then announced through onCreateEntityFromEntity.
            _gameService.onCreateEntityFromEntity?.Invoke(entityCharaccter, prefab.config);
        }
    }
}
