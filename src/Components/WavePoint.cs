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
