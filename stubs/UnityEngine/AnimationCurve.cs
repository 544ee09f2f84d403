// Stand-in for UnityEngine.AnimationCurve: a value-over-time curve; a new curve has no keys.
namespace UnityEngine
{
    /// <summary>
    /// A curve of values over time. Curves here have no keys, and a curve without keys evaluates to 0 everywhere.
    /// </summary>
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0f;
        }
    }
}
