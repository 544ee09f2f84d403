using UnityEngine;

/// <summary>
/// The effect shown where two bombs are mixed.
/// </summary>
public class BombMixEffect : MonoBehaviour
{
    /// <summary>
    /// Hands the two bombs being mixed to the effect.
    /// </summary>
    public BombMixEffect GivePair(BombPair pair)
    {
        return this;
    }
}
