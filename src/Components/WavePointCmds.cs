using Client.View;
using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// The wave point skips its wave until the timer finishes.
    /// </summary>
    public struct WavePointSkipTimerCmd
    {
        public Timer timer;
    }

    /// <summary>
    /// Every wave point gives up.
    /// </summary>
    public struct WavePointDeleteAllCmd
    {
    }

    public struct WavePointView
    {
        public EnemyWavePoint instance;
    }

    /// <summary>
    /// Push the spawned monster on until it reaches whenFinishPosition.
    /// </summary>
    public struct MonsterYogaPushCmd
    {
        public Vector3 whenFinishPosition;
    }
}
