using UnityEngine;

/// <summary>
/// The chef battle effects shown over the board.
/// </summary>
public class ChefBattleEffects : MonoBehaviour
{
}
