using System.Collections.Generic;
using Purchasing;

/// <summary>
/// Lose-offer part: more seconds for the running time level.
/// </summary>
public class MoreTimeProduct : Product
{
    private readonly int _seconds;

    public MoreTimeProduct(string id, string name, Dictionary<Currency, int> prices, int seconds)
        : base(id, name, true, prices)
    {
        _seconds = seconds;
    }

    public override void Apply()
    {
        SessionAssistant.main.timeLeft += _seconds;
    }
}
