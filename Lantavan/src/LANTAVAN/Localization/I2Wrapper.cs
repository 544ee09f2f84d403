namespace LANTAVAN.Localization
{
    /// <summary>
    /// The text lookup over I2 Localization, the same lookup ComboBubble calls directly.
    /// </summary>
    public class I2Wrapper : ILocalize
    {
        public string Localize(string key)
        {
            return I2.Loc.ScriptLocalization.Get(key);
        }
    }
}
