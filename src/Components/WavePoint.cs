using Leopotam.Ecs;
using Client.View;

namespace Client.Components
{
    public struct WavePoint : IEcsAutoReset<WavePoint> 
    {
        public int id;
        public float time;
        public int waveCount;
        public int levelRound;

        public bool needInit;
        public EnemyWavePoint view;
        public UnityEngine.Transform[] points;
        public int currentId;

        /// <summary>
        /// The enemies the point may spawn, each picked by its weight.
        /// </summary>
        public EnemyWavePoint.Item[] subItems;
        public EnemyWavePoint.BonusTypes bonusItem;
        public UnityEngine.Vector3 offset;
        /// <summary>
        /// Enemies left to spawn.
        /// </summary>
        public int remaining;
        public Timer.PingPong repeatTimer;
        /// <summary>
        /// Set when the point gives up; it is handled once.
        /// </summary>
        public bool isGaveUp;
        /// <summary>
        /// The chance of skipping a wave, and the shortest skip in seconds (the longest is twice it).
        /// </summary>
        public float skipWaveChance;
        public float skipWaveTime;
        /// <summary>
        /// Spawn timing runs from the start values to the min values as startWave nears
        /// startAfterWave.
        /// </summary>
        public int startWave;
        public int startAfterWave;
        public float startRepeatTime;
        public float minRepeatTime;
        public float startRepeatTimeAfter;
        public float minRepeatTimeAfter;
        /// <summary>
        /// Whole seconds a spawn may be held back by.
        /// </summary>
        public int minSpawnDelay;
        public int maxSpawnDelay;
        /// <summary>
        /// The wave at which the added score reaches its max.
        /// </summary>
        public float scoreAddMaxWave;

        /// <summary>
        /// Sets only the round and view; id, time, waveCount and needInit keep their prior values.
        /// </summary>
        public void Init(int levelRound, EnemyWavePoint view)
        {
            this.levelRound = levelRound;
            this.view = view;
        }

        /// <summary>
        /// Empty body, so this method resets no field.
        /// </summary>
        public void AutoReset(ref WavePoint c)
        {
        }
    }


}
