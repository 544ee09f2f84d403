// Stand-in for UnityEngine.ParticleSystem: a particle effect that plays for a fixed second of game time.
namespace UnityEngine
{
    /// <summary>
    /// A particle effect. Nothing is drawn; after Play it counts as playing for <see cref="Duration"/> seconds of
    /// game time, or until stopped.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// How long one play lasts, in game seconds.
        /// </summary>
        internal const float Duration = 1f;

        private bool _played;
        private float _endTime;

        /// <summary>
        /// True from Play until Stop or until the play's duration has passed.
        /// </summary>
        public bool isPlaying
        {
            get { return _played && Time.time < _endTime; }
        }

        public void Play()
        {
            Play(true);
        }

        /// <summary>
        /// Starts (or restarts) the effect; children are part of the same effect here.
        /// </summary>
        public void Play(bool withChildren)
        {
            _played = true;
            _endTime = Time.time + Duration;
        }

        public void Stop(bool withChildren)
        {
            _played = false;
        }

        /// <summary>
        /// Removes the live particles; whether the system is playing does not change.
        /// </summary>
        public void Clear(bool withChildren)
        {
        }
    }
}
