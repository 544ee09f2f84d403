using System.Collections.Generic;
using LANTAVAN.Server;

/// <summary>
/// A pre-level booster that puts its bombs on the board when the level starts. Its stock is the player's
/// booster count; the selection lasts until the next level starts.
/// </summary>
public abstract class PowerupStartLevelBooster : StartLevelBooster
{
    private static readonly HashSet<BoosterType> _selected = new HashSet<BoosterType>();

    /// <summary>
    /// The bombs each booster places: firework = StrikeBomb, matchbox = CoconutBomb, pot = WildBomb, and multi
    /// a SimpleBomb with a line bomb.
    /// </summary>
    private static readonly Dictionary<BoosterType, Powerup[]> _powerups = new Dictionary<BoosterType, Powerup[]>
    {
        { BoosterType.Firework, new[] { Powerup.StrikeBomb } },
        { BoosterType.Matchbox, new[] { Powerup.CoconutBomb } },
        { BoosterType.Pot, new[] { Powerup.WildBomb } },
        { BoosterType.Multi, new[] { Powerup.SimpleBomb, Powerup.LineBomb } }
    };

    protected abstract BoosterType Type { get; }

    protected override int BoosterAmount
    {
        get { return GameStateAssistant.GetBoosterCount(Type); }
        // The stock changes by a delta.
        set { GameStateAssistant.UpdateVirtualGoods(Type, value - GameStateAssistant.GetBoosterCount(Type)); }
    }

    protected override bool IsSelected
    {
        get { return _selected.Contains(Type); }
        set
        {
            if (value)
            {
                _selected.Add(Type);
            }
            else
            {
                _selected.Remove(Type);
            }
        }
    }

    protected override string IconResource
    {
        get { return "Booster" + Type; }
    }

    protected override string BoosterNameTag
    {
        get { return "booster" + Type; }
    }

    protected override string BoosterDescriptionTag
    {
        get { return "booster" + Type + "Desc"; }
    }

    /// <summary>
    /// Spends one of each selected booster still in stock and places its bombs, then clears the selection.
    /// </summary>
    public static void PlaceSelected()
    {
        foreach (BoosterType type in _selected)
        {
            if (GameStateAssistant.GetBoosterCount(type) <= 0) { continue; }

            GameStateAssistant.UpdateVirtualGoods(type, -1);
            Powerup[] powerups = _powerups[type];
            for (int i = 0; i < powerups.Length; i++)
            {
                AddPowerupProduct.PlaceOnBoard(powerups[i]);
            }
        }
        _selected.Clear();
    }
}
