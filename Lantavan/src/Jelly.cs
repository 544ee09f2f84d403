using UnityEngine;

/// <summary>
/// Jelly under a slot's chip. A chip destroyed on it clears it; it adds score to every chip matched on it.
/// </summary>
public class Jelly : MonoBehaviour
{
}
