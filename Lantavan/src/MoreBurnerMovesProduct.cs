using System.Collections.Generic;
using Purchasing;

/// <summary>
/// Lose-offer part: every burner on the board gets more moves; a burner that reached zero starts
/// again from the amount.
/// </summary>
public class MoreBurnerMovesProduct : Product
{
    private readonly int _moves;

    public MoreBurnerMovesProduct(string id, string name, Dictionary<Currency, int> prices, int moves)
        : base(id, name, true, prices)
    {
        _moves = moves;
    }

    public override void Apply()
    {
        // Every chip lives under the board's object.
        BurnerChip[] burners = FieldAssistant.main.gameObject.GetComponentsInChildren<BurnerChip>();
        for (int i = 0; i < burners.Length; i++)
            burners[i].AddMore(_moves);
    }
}
