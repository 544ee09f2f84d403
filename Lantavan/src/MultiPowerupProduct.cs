using System.Collections.Generic;
using Purchasing;

/// <summary>
/// Lose-offer part: puts each powerup of the list on the board, amount times.
/// </summary>
public class MultiPowerupProduct : Product
{
    private readonly List<Powerup> _powerups;
    private readonly int _amount;

    public MultiPowerupProduct(string id, string name, List<Powerup> powerups, Dictionary<Currency, int> prices, int amount)
        : base(id, name, true, prices)
    {
        _powerups = powerups;
        _amount = amount;
    }

    public override void Apply()
    {
        for (int n = 0; n < _amount; n++)
        {
            for (int i = 0; i < _powerups.Count; i++)
                AddPowerupProduct.PlaceOnBoard(_powerups[i]);
        }
    }
}
