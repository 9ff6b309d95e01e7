using UnityEngine;

namespace Client.Components
{
    /// <summary>
    /// A timer that finishes once Time.time reaches value.
    /// </summary>
    public struct Timer
    {
        public float value;
        public PingPong every;

        public bool isFinish => Time.time >= value;

        /// <summary>
        /// Arms a repeating timer on this entity: it finishes count times, its periods taking
        /// delayParams.x and delayParams.y in turn, each lengthened by a random whole number of
        /// seconds from spawnDelayParams when given (drawn once if rememberValue is set).
        /// </summary>
        public PingPong SetEveryPingPong(bool rememberValue, Vector2 delayParams, System.Range? spawnDelayParams, int count)
        {
            every = new PingPong(rememberValue, delayParams, spawnDelayParams, count);
            return every;
        }

        public sealed class PingPong
        {
            public Timer timer;
            private readonly bool _rememberValue;
            private readonly Vector2 _delays;
            private readonly System.Range? _spawnDelays;
            private float _spawnDelay;
            private bool _isPong;
            private int _count;

            public PingPong(bool rememberValue, Vector2 delays, System.Range? spawnDelays, int count)
            {
                _rememberValue = rememberValue;
                _delays = delays;
                _spawnDelays = spawnDelays;
                _count = count;
                _spawnDelay = GetSpawnDelay();
                Start();
            }

            /// <summary>
            /// The current period is over and the timer has periods left.
            /// </summary>
            public bool isFinish => _count > 0 && timer.isFinish;

            /// <summary>
            /// Uses up the finished period and starts the next one with the other delay.
            /// </summary>
            public void Reset()
            {
                _count--;
                _isPong = !_isPong;
                if (!_rememberValue)
                {
                    _spawnDelay = GetSpawnDelay();
                }
                Start();
            }

            private void Start()
            {
                timer.value = Time.time + (_isPong ? _delays.y : _delays.x) + _spawnDelay;
            }

            private float GetSpawnDelay()
            {
                if (_spawnDelays == null)
                {
                    return 0f;
                }

                var range = _spawnDelays.Value;
                return Random.Range(range.Start.Value, range.End.Value);
            }
        }
    }
}
