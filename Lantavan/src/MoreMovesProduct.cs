using System.Collections.Generic;
using Purchasing;

/// <summary>
/// Lose-offer part: more moves for the running level.
/// </summary>
public class MoreMovesProduct : Product
{
    private readonly int _moves;

    public MoreMovesProduct(string id, string name, Dictionary<Currency, int> prices, int moves)
        : base(id, name, true, prices)
    {
        _moves = moves;
    }

    public override void Apply()
    {
        MatchTurns.MovesRemaining += _moves;
    }
}
