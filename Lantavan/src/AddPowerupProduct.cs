using System.Collections.Generic;
using Purchasing;
using UnityEngine;

/// <summary>
/// Lose-offer part: puts a powerup on the board in place of a random plain chip.
/// </summary>
public class AddPowerupProduct : Product
{
    private readonly Powerup _powerup;
    private readonly int _amount;

    public AddPowerupProduct(string id, string name, Powerup powerup, Dictionary<Currency, int> prices, int amount)
        : base(id, name, true, prices)
    {
        _powerup = powerup;
        _amount = amount;
    }

    public override void Apply()
    {
        for (int i = 0; i < _amount; i++)
            PlaceOnBoard(_powerup);
    }

    /// <summary>
    /// Picks a random chip that is not matching and has a slot; does nothing on a board without one.
    /// </summary>
    public static void PlaceOnBoard(Powerup powerup)
    {
        var candidates = new List<SimpleChip>();
        SimpleChip[] chips = FieldAssistant.main.GetAllSimpleChips();
        for (int i = 0; i < chips.Length; i++)
        {
            if (!chips[i].matching && chips[i].chip.parentSlot != null && chips[i].chip.parentSlot.slot != null)
                candidates.Add(chips[i]);
        }
        if (candidates.Count == 0)
            return;

        Slot slot = candidates[Random.Range(0, candidates.Count)].chip.parentSlot.slot;
        FieldAssistant.main.AddPowerup(slot.x, slot.y, powerup);
    }
}
