// Stand-in for UnityEngine.AudioSource: a sound player on an object (silent here; keeps its settings).
namespace UnityEngine
{
    /// <summary>
    /// Plays a sound. Nothing is heard.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
