// Stand-in for UnityEngine.Animation (legacy): plays a named clip for a fixed clip length of game time.
namespace UnityEngine
{
    /// <summary>
    /// Legacy animation player. Not playing until Play; a play lasts one clip length (0.5 s) of game time.
    /// </summary>
    public class Animation : Behaviour
    {
        private bool _played;
        private float _endTime;

        /// <summary>
        /// True while a clip started by Play is running.
        /// </summary>
        public bool isPlaying
        {
            get { return _played && Time.time < _endTime; }
        }

        /// <summary>
        /// Plays the named clip from its start.
        /// </summary>
        public bool Play(string animation)
        {
            _played = true;
            _endTime = Time.time + AnimationClip.DefaultLength;
            return true;
        }
    }
}
