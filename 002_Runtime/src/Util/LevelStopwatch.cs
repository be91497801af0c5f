using UnityEngine;

namespace Runtime.Util
{
    /// <summary>
    /// Game time spent in combat, summed over the runs between StartClock and StopClock.
    /// </summary>
    public class LevelStopwatch
    {
        private float _startTime = -1f;
        public float elapsedSeconds { get; private set; }

        public void StartClock() => _startTime = Time.time;

        public void StopClock()
        {
            if (_startTime < 0f) return;
            elapsedSeconds += Time.time - _startTime;
            _startTime = -1f;
        }
    }
}
