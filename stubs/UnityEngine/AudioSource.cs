// Stand-in for UnityEngine.AudioSource: a sound player on an object (silent here; keeps its settings and play state).
namespace UnityEngine
{
    /// <summary>
    /// Plays a sound. Nothing is heard; it counts as playing from Play until Stop.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
